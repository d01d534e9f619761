/*
 * Walks each profile folder under the Users directory and empties its local Temp folder. Files
 * that fail to delete are counted as skipped and left in place, while subfolders that fail are
 * passed over without being counted. At the end it prints the deleted and skipped counts and the
 * bytes freed in megabytes, then waits before exiting.
 */
using System;
using System.IO;

class Program
{
    static void Main()
    {
        string usersFolder = @"C:\Users";

        int totalFilesDeleted = 0;
        int totalFilesSkipped = 0;
        long totalStorageCleaned = 0;

        DirectoryInfo usersDirInfo = new DirectoryInfo(usersFolder);

        foreach (DirectoryInfo userDirInfo in usersDirInfo.GetDirectories())
        {
            string tempFolderPath = Path.Combine(userDirInfo.FullName, @"AppData\Local\Temp");

            if (Directory.Exists(tempFolderPath))
            {
                DirectoryInfo tempDirInfo = new DirectoryInfo(tempFolderPath);
                // AttributesToSkip = 0 also lists hidden and system files, which the default
                // options skip, and IgnoreInaccessible drops unreadable entries instead of
                // throwing.
                EnumerationOptions listOptions = new EnumerationOptions { IgnoreInaccessible = true, AttributesToSkip = 0 };

                foreach (FileInfo fileInfo in tempDirInfo.GetFiles("*", listOptions))
                {
                    // The size is read before Delete so it can still be added to the total once
                    // the file is gone.
                    long fileSize = fileInfo.Length;
                    try
                    {
                        fileInfo.Delete();
                        totalFilesDeleted++;
                        totalStorageCleaned += fileSize;
                    }
                    catch (IOException)
                    {
                        totalFilesSkipped++;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        totalFilesSkipped++;
                    }
                }

                foreach (DirectoryInfo subDirInfo in tempDirInfo.GetDirectories("*", listOptions))
                {
                    try
                    {
                        // This deletes the whole tree, but files removed here are not added to the
                        // counts or to the freed bytes.
                        subDirInfo.Delete(true);
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
            }
        }

        // For example, 5,242,880 bytes / 1,048,576 = 5.00 MB.
        double storageCleanedInMB = totalStorageCleaned / (1024.0 * 1024.0);

        Console.WriteLine($"Total files deleted: {totalFilesDeleted}");
        Console.WriteLine($"Total files skipped: {totalFilesSkipped}");
        Console.WriteLine($"Total storage cleaned: {storageCleanedInMB:F2} MB");
        Console.WriteLine("Made by Rowan Sample., Closing in 2 seconds!");
        System.Threading.Thread.Sleep(2000);
    }
}
