using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;


namespace TelreRo.Common
{
	public sealed class FileManager
	{
		private FileManager()
		{
		}
		public static string UniqueFileName(string fileName)
		{

			try
			{
				if (File.Exists(fileName) == false)
				{
					return fileName;
				}
				else
				{
					FileInfo file = new FileInfo(fileName);

					string strExt = string.Empty;
					string strName = string.Empty;
					string strNewFileName = string.Empty;

					int i = 0;

					strExt = file.Extension.ToString();
					// Only the last extension is split off, so archive.tar.gz gives
					// archive.tar1.gz.
					strName = file.Name.Substring(0, file.Name.Length - file.Extension.Length);

					do
					{
						i++;
						// The counter starts at 1 and is appended straight to the name with no
						// separator. If report.txt exists, report1.txt, report2.txt and so on are
						// tried until a free name is found.
						strNewFileName = file.Directory.ToString() + @"\" + strName + i + strExt;
					} while (File.Exists(strNewFileName));

					return strNewFileName;
				}
			}
			catch
			{
				throw;
			}
		}


		public static string CreateFile(byte[] FileContent, string FileName)
		{

			// The drive is taken from the first character, so FileName must begin with a drive
			// letter.
			DriveInfo cDriveInfo = new DriveInfo(FileName.Substring(0, 1));

			// This check runs before anything is created, so a write that is too large leaves no
			// directory or file behind.
			if (FileContent.Length > cDriveInfo.AvailableFreeSpace)
			{
				throw new NotEnoughDiskSpaceException();
			}

			if (Directory.Exists(FileName) == false)
			{
				DirectoryInfo dir = new DirectoryInfo(new FileInfo(FileName).DirectoryName);
				dir.Create();
			}

			// File.Create overwrites an existing file of the same name.
			FileStream stream = File.Create(FileName);
			try
			{
				stream.Write(FileContent, 0, FileContent.Length);
			}
			finally
			{
				// Closing in finally releases the handle even when the write throws.
				stream.Close();
			}

			ApplicationStartupSupport.CheckDiskFreeSpace(FileName.Substring(0,1));

			return FileName;
		}

		public static void CheckFileName(string fileName)
		{
			FileInfo file = new FileInfo(fileName);
		}
	}

	public class NotEnoughDiskSpaceException : ApplicationException
	{
		public NotEnoughDiskSpaceException()
			: base()
		{
		}

		public NotEnoughDiskSpaceException(string s)
			: base(s)
		{
		}


		public NotEnoughDiskSpaceException(string s, Exception ex)
			: base(s, ex)
		{
		}

	}

	/// <summary>
	/// 
	/// This is a simple static class for opening a URL with the user's default browser.
	/// 
	/// </summary>
	public sealed class DefaultBrowser
	{
		private DefaultBrowser()
		{
		}

		/// <summary>
		/// Launches the user's default browser and points it to the specified url.
		/// </summary>
		/// <param name="url"></param>
		public static void Open(string url)
		{
			Process browserProcess = new Process();

			// we should use shell execute to start the process
			// see http://support.microsoft.com/?kbid=305703 for issues involved
			browserProcess.StartInfo.UseShellExecute = true;

			// the url is the file name to execute
			browserProcess.StartInfo.FileName = url;

			try
			{
				// attempt to start the process
				browserProcess.Start();
			}
			// catch any errors that happen and throw new more user friendly errors
			catch (System.ComponentModel.Win32Exception)
			{
				// This is what Microsoft returns when mozilla is the default and not installed
				ProcessStartInfo startInfo = new ProcessStartInfo("iexplore", url);
				startInfo.WorkingDirectory = @"C:\";

				try
				{
					Process.Start(startInfo);
				}
				catch
				{
					// This is shown only when both the shell launch and the fallback fail.
					MessageBox.Show("Unable to open a web browser.  To continue, you may need to set a default browser, or open a browser window and navigate to: " + url, "Unable to open browser", MessageBoxButtons.OK);
				}
			}
		}
		/// <summary>
		/// Launches the user's default browser and points it to the specified url.
		/// </summary>
		/// <param name="url"></param>
		public static void Open(Uri url)
		{
			if (url == null)
			{
				throw new ArgumentNullException("url");
			}

			Process browserProcess = new Process();

			browserProcess.StartInfo.UseShellExecute = true;
			browserProcess.StartInfo.FileName = url.AbsoluteUri;

			try
			{
				browserProcess.Start();
			}
			catch (System.ComponentModel.Win32Exception)
			{
				// This is what Microsoft returns when mozilla is the default and not installed
				ProcessStartInfo startInfo = new ProcessStartInfo("iexplore", url.AbsoluteUri);

				startInfo.WorkingDirectory = @"C:\";

				// Unlike the string overload, a failure of this fallback is not caught and reaches
				// the caller.
				Process.Start(startInfo);
			}
		}

	}
}
