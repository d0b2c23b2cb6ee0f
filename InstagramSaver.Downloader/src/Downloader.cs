namespace InstagramSaver.Downloader
{
	using System.Net;

	/// <summary>
	/// A static downloader class.
	/// </summary>
	public static class Downloader
	{
		/// <summary>
		/// Downloads specific link to a string.
		/// </summary>
		/// <param name="link">Link.</param>
		/// <returns>Web response as a string.</returns>
		public static string DownloadToString(string link)
		{
			// Each call creates and disposes its own WebClient, so calls share no headers, cookies
			// or state.
			using (WebClient w = new WebClient())
            {                
				return w.DownloadString(link);
            }
		}

		/// <summary>
		/// Downloads specific link to local JPEG file.
		/// </summary>
		/// <param name="link">Link.</param>
		/// <param name="outputFilePath">Output file path.</param>
		public static void DownloadToLocalJpeg(string link, string outputFilePath)
		{
			// The file is written exactly as received; nothing here checks that the bytes are a
			// JPEG, so the name only reflects the intended content.
			using (WebClient w = new WebClient())
			{
				w.DownloadFile(link, outputFilePath);
			}
		}
	}
}
