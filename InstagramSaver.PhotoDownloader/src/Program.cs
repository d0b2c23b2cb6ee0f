/*
 * Downloads the photo at a given URL to a local JPEG path; any failure prints its message and
 * exits with code 1.
 */
using InstagramSaver.Downloader;
using System;

namespace InstagramSaver.PhotoDownloader
{
    class Program
    {
        static void Main(string[] args)
        {
            // The current arguments are 0 = photo url, 1 = local file path
            var photoUrl = args[0];
            var localFilePath = args[1];
            try
            {
                Downloader.Downloader.DownloadToLocalJpeg(photoUrl, localFilePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // A nonzero exit code signals failure to the caller; normal completion exits with
                // 0.
                Environment.Exit(1);
            }
        }
    }
}
