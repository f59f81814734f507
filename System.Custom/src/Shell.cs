/*
 * Wraps shell file operations, URL opening and process launching. Trash, delete, copy and move
 * each fill an SHFILEOPSTRUCT and pass it to FileOperation, which calls SHFileOperation on Windows
 * NT and otherwise does the step with System.IO. A nonzero result becomes an IOException with the
 * matching message. OpenFileDialog runs a dialog in a rundll32 child process and blocks while
 * pumping messages. It then reads the chosen paths back from a registry value, updating
 * FileDialogVisible and raising FileDialogVisibleChanged around the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Security;
using System.Threading;
using System.Windows.Forms;

namespace System.Custom {
	public static class Shell {
		/// <summary>
		/// OpenFileDialog sets this true while its dialog process runs and false once it has
		/// exited.
		/// </summary>
		public static bool FileDialogVisible { get; internal set; }
		/// <summary>
		/// Raised after the dialog opens and again after it closes, with the dialog Process as
		/// sender; exceptions thrown by handlers are swallowed.
		/// </summary>
		public static event EventHandler FileDialogVisibleChanged;
		/// <summary>
		/// wFunc codes for SHFileOperation; FileOperation's non-Windows branch compares against the
		/// same values.
		/// </summary>
		private const int FO_MOVE = 0x0001;
		private const int FO_COPY = 0x0002;
		private const int FO_DELETE = 0x0003;
		private const int FO_RENAME = 0x0004;
		/// <summary>
		/// fFlags bits: ALLOWUNDO turns a delete into a move to the Recycle Bin, and NOCONFIRMATION
		/// suppresses the shell's prompts.
		/// </summary>
		private const int FOF_ALLOWUNDO = 0x0040;
		private const int FOF_NOCONFIRMATION = 0x0010;

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		static extern int SHFileOperation(ref SHFILEOPSTRUCT fileOp);

		private static string GetSHFileOperationException(int errCode) {
			// Turns a code from SHFileOperation into the IOException message; an unlisted code
			// such as 5 gives the generic text ending in Error code: 5.
			switch (errCode) {
				case 0x71: return "The source and destination files are the same file.";
				case 0x72: return "Multiple file paths were specified in the source buffer, but only one destination file path.";
				case 0x73: return "Rename operation was specified but the destination path is a different directory. Use the move operation instead.";
				case 0x74: return "The source is a root directory, which cannot be moved or renamed.";
				case 0x75: return "The operation was cancelled by the user, or silently cancelled if the appropriate flags were supplied to SHFileOperation.";
				case 0x76: return "The destination is a subtree of the source.";
				case 0x78: return "Security settings denied access to the source.";
				case 0x79: return "The source or destination path exceeded or would exceed MAX_PATH.";
				case 0x7A: return "The operation involved multiple destination paths, which can fail in the case of a move operation.";
				case 0x7C: return "The path in the source or destination or both was invalid.";
				case 0x7D: return "The source and destination have the same parent folder.";
				case 0x7E: return "The destination path is an existing file.";
				case 0x80: return "The destination path is an existing folder.";
				case 0x81: return "The name of the file exceeds MAX_PATH.";
				case 0x82: return "The destination is a read-only CD-ROM, possibly unformatted.";
				case 0x83: return "The destination is a read-only DVD, possibly unformatted.";
				case 0x84: return "The destination is a writable CD-ROM, possibly unformatted.";
				case 0x85: return "The file involved in the operation is too large for the destination media or file system.";
				case 0x86: return "The source is a read-only CD-ROM, possibly unformatted.";
				case 0x87: return "The source is a read-only DVD, possibly unformatted.";
				case 0x88: return "The source is a writable CD-ROM, possibly unformatted.";
				case 0xB7: return "MAX_PATH was exceeded during the operation.";
				case 0x402: return "An unknown error occurred. This is typically due to an invalid path in the source or destination. This error does not occur on Windows Vista and later.";
				case 0x10000: return "An unspecified error occurred on the destination.";
				case 0x10074: return "Destination is a root directory and cannot be renamed.";
				default: return "An unknown error occurred. Error code: " + errCode;
			}
		}

		/// <summary>
		/// The field order has to match the native struct layout, or the call reads the fields at
		/// the wrong offsets. The default packing is the 64-bit one; in a 32-bit process it moves
		/// only the fields after fFlags, which these calls don't use.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHFILEOPSTRUCT {
			/// <summary>
			/// Left zero by every caller here, so any dialog the shell shows has no owner window.
			/// </summary>
			public IntPtr hwnd;
			[MarshalAs(UnmanagedType.U4)]
			public int wFunc;
			/// <summary>
			/// pFrom and pTo are lists of null-terminated paths closed by an extra null; callers
			/// append one null and marshalling adds the terminator.
			/// </summary>
			public string pFrom;
			public string pTo;
			public short fFlags;
			[MarshalAs(UnmanagedType.Bool)]
			public bool fAnyOperationsAborted;
			public IntPtr hNameMappings;
			public String lpszProgressTitle;
		}

		/// <summary>
		/// SHFileOperation where shell32 is there; elsewhere the same operation on one path is done
		/// with System.IO, the Recycle Bin being the user's freedesktop.org trash folder.
		/// </summary>
		private static int FileOperation(ref SHFILEOPSTRUCT shf) {
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return SHFileOperation(ref shf);
			// Removes the null the callers append; pTo stays null for deletes, which never set it.
			string from = shf.pFrom.TrimEnd('\0'), to = shf.pTo == null ? null : shf.pTo.TrimEnd('\0');
			// A missing source returns the invalid-path code, so callers throw the same message as
			// on Windows.
			if (!File.Exists(from) && !Directory.Exists(from))
				return 0x7C;
			int func = shf.wFunc;
			if (func == FO_DELETE && (shf.fFlags & FOF_ALLOWUNDO) != 0) {
				string trash = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash");
				string name = Path.GetFileName(from);
				// Picks a trash name not yet used under info: for a.txt it tries a.txt, then
				// a.txt.1, a.txt.2 and so on.
				for (int i = 1; File.Exists(Path.Combine(trash, "info", name + ".trashinfo")); i++)
					name = Path.GetFileName(from) + "." + i;
				Directory.CreateDirectory(Path.Combine(trash, "files"));
				Directory.CreateDirectory(Path.Combine(trash, "info"));
				// The entry records the absolute original path and the local deletion time in
				// sortable yyyy-MM-ddTHH:mm:ss form, and is written before the item moves.
				File.WriteAllText(Path.Combine(trash, "info", name + ".trashinfo"), "[Trash Info]\nPath=" + Path.GetFullPath(from)
					+ "\nDeletionDate=" + DateTime.Now.ToString("s") + "\n");
				to = Path.Combine(trash, "files", name);
				func = FO_MOVE;
			}
			// A destination that is an existing directory receives the source inside it, so moving
			// /a/x.txt to /b gives /b/x.txt.
			if (to != null && Directory.Exists(to))
				to = Path.Combine(to, Path.GetFileName(from));
			// Directories are deleted recursively; any function other than delete or move is
			// treated as a file copy that overwrites an existing target.
			if (func == FO_DELETE && Directory.Exists(from))
				Directory.Delete(from, true);
			else if (func == FO_DELETE)
				File.Delete(from);
			else if (func == FO_MOVE && Directory.Exists(from))
				Directory.Move(from, to);
			else if (func == FO_MOVE)
				File.Move(from, to);
			else
				File.Copy(from, to, true);
			// Failures in System.IO surface as their own exceptions, not as result codes.
			return 0;
		}

		public static string GetShortPath(string path) {
			StringBuilder result = new StringBuilder(255);
			Win32.GetShortPathName(path, result, result.Capacity);
			return result.ToString();
		}

		public static void MoveToTrash(string path) {
			SHFILEOPSTRUCT shf = new SHFILEOPSTRUCT();
			shf.wFunc = FO_DELETE;
			// No confirmation is shown, and the item goes to the Recycle Bin rather than being
			// erased.
			shf.fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION;
			shf.pFrom = path + '\0';

			int error = FileOperation(ref shf);

			if (error != 0)
				throw new IOException(GetSHFileOperationException(error));
		}

		public static void Delete(string path) {
			SHFILEOPSTRUCT shf = new SHFILEOPSTRUCT();
			shf.wFunc = FO_DELETE;
			// Without ALLOWUNDO the item is removed permanently.
			shf.fFlags = FOF_NOCONFIRMATION;
			shf.pFrom = path + '\0';

			int error = FileOperation(ref shf);

			if (error != 0)
				throw new IOException(GetSHFileOperationException(error));
		}

		public static void Copy(string from, string to, bool ui) {
			SHFILEOPSTRUCT shf = new SHFILEOPSTRUCT();
			shf.wFunc = FO_COPY;
			// With ui true fFlags stays 0, so the shell may ask for confirmation, for example
			// before overwriting.
			if (!ui)
				shf.fFlags = FOF_NOCONFIRMATION;
			// TrimEnd removes backslashes at the end of the source, so "C:\dir\" becomes "C:\dir".
			shf.pFrom = from.TrimEnd(new char[] { '\\' }) + '\0';
			shf.pTo = to + '\0';

			int error = FileOperation(ref shf);

			if (error != 0)
				throw new IOException(GetSHFileOperationException(error));
		}

		public static void Move(string from, string to, bool ui) {
			SHFILEOPSTRUCT shf = new SHFILEOPSTRUCT();
			shf.wFunc = FO_MOVE;
			if (!ui)
				shf.fFlags = FOF_NOCONFIRMATION;
			// Unlike Copy, trailing backslashes on the source are kept here.
			shf.pFrom = from + '\0';
			shf.pTo = to + '\0';

			int error = FileOperation(ref shf);

			if (error != 0)
				throw new IOException(GetSHFileOperationException(error));
		}

		public static bool OpenUrl(string url) {
			// An empty browser name selects the user's default browser.
			return OpenUrl(url, "");
		}

		public static bool OpenUrl(string url, string browser) {
			if (browser == null)
				browser = "";
			// Names are matched as lower-case substrings, tried in the order opera, ie, chrome,
			// mozilla. Chrome, for example, reads the chrome.exe open command, and a name matching
			// none of them uses the default.
			browser = browser.ToLower();
			try {
				Process process = null;
				// A missing registry key or value throws inside this block and falls to the catch
				// below.
				try {
					if (browser.Contains("opera"))
						browser = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Applications\opera.exe\shell\open\command").GetValue("").ToString();

					else if (browser.Contains("ie"))
						browser = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Applications\iexplore.exe\shell\open\command").GetValue("").ToString();

					else if (browser.Contains("chrome"))
						browser = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Applications\chrome.exe\shell\open\command").GetValue("").ToString();

					else if (browser.Contains("mozilla"))
						browser = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"FirefoxHTML\shell\open\command").GetValue("").ToString();

					else {
						// The default comes from the user's http UserChoice ProgId, whose open
						// command is then read from the machine's classes.
						browser = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice").GetValue("Progid").ToString();
						browser = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\" + browser + @"\shell\open\command").GetValue("").ToString();
					}

					// Process.Start can return null when no new process is started, which makes
					// the method return false.
					process = Process.Start(browser.SubstrBefore(".exe") + ".exe\"", url);
				}
				catch {
					// Any failure while finding the browser falls back to letting the shell open
					// the URL; where there is no Windows shell, the desktop's opener takes it.
					if (Environment.OSVersion.Platform == PlatformID.Win32NT)
						process = Process.Start(url);
					else
						process = Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
				}

				return process != null;
			}
			catch {
				// Reached when the fallback start fails as well.
				return false;
			}
		}

		public static WebBrowser CreateWebBrowser(Icon icon, Size size, string caption) {
			// The form is created but not shown; callers reach it through the returned browser's
			// parent.
			Form form = new Form();
			form.Size = size;
			form.Icon = icon;
			form.Text = caption;
			form.StartPosition = FormStartPosition.CenterParent;

			WebBrowser wb = new WebBrowser();
			wb.Dock = DockStyle.Fill;
			wb.ScrollBarsEnabled = false;
			if (String.IsNullOrEmpty(caption))
				wb.DocumentTitleChanged += (s, a) => form.Text = wb.DocumentTitle;

			form.Controls.Add(wb);
			form.CreateControl();
			return wb;
		}

		public static WebBrowser CreateWebBrowser(Icon icon, Size size, string caption, string url) {
			WebBrowser wb = CreateWebBrowser(icon, size, caption);
			wb.Navigate(url, "");
			return wb;
		}

		/// <summary>
		/// Starts the process without waiting for it; any failure to start gives null.
		/// </summary>
		public static Process RunProcess(string path, string args, bool shell) {
			try {
				Process process = new Process();
				process.StartInfo.FileName = path;
				process.StartInfo.Arguments = args;
				process.StartInfo.UseShellExecute = shell;
				process.Start();
				return process;
			}
			catch (Exception) {
				return null;
			}
		}

		/// <summary>
		/// Reads stdout while stderr is read in the background, then waits for the process to
		/// exit, so a child that fills a pipe is never left blocked.
		/// </summary>
		public static Process RunProcess(string path, string args, bool hidden, out string output) {
			// output ends up as stdout, a newline, stderr and a newline; on failure it holds the
			// exception text and null is returned.
			output = "";
			try {
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.FileName = path;
				startInfo.Arguments = args;
				startInfo.CreateNoWindow = hidden;
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardError = true;
				startInfo.RedirectStandardOutput = true;
				Process process = Process.Start(startInfo);
				var error = process.StandardError.ReadToEndAsync();
				output = process.StandardOutput.ReadToEnd() + Environment.NewLine;
				// error.Result waits until stderr reaches its end, which comes once the child
				// closes it.
				output += error.Result + Environment.NewLine;
				process.WaitForExit();
				return process;
			}
			catch (Exception e) {
				output = e.ToString();
				return null;
			}
		}

		public static Version GetAssemblyVersion(string path) {
			if (!File.Exists(path))
				return null;
			// A FileVersion that is missing or not in dotted number form makes the Version
			// constructor throw.
			return new Version(FileVersionInfo.GetVersionInfo(path).FileVersion);
		}

		public static int CompareVersions(string path1, string path2) {
			try {
				Version version1 = GetAssemblyVersion(path1);
				Version version2 = GetAssemblyVersion(path2);
				// Version.CompareTo(null) is positive, so a missing second file counts as older.
				// Only the second existing gives -1, neither gives 0, and any exception also gives
				// 0.
				if (version1 != null)
					return version1.CompareTo(version2);
				else if (version2 != null)
					return -1;
				else
					return 0;
			}
			catch (Exception) {
				return 0;
			}
		}

		public static List<string> OpenFileDialog(string title, string initDir, string filters) {
			// Check initial directory, set to last target if required
			if (String.IsNullOrEmpty(initDir) || !Directory.Exists(initDir))
				try {
					Microsoft.Win32.RegistryKey lastKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\OpenFileDialog");
					initDir = Path.GetDirectoryName(lastKey.GetValue("", "").ToString().Split(new char[] { ';' })[0]);
					lastKey.Close();
				}
				catch (Exception) {
				}

			// Start file dialog process
			ProcessStartInfo startInfo = new ProcessStartInfo("rundll32.exe", Shell.GetShortPath(Application.StartupPath + "\\NativeUtilities.dll") + ",OpenFileDialog 0" + "?" + title + "?" + initDir + "?" + filters);
			startInfo.UseShellExecute = false;
			Process process = Process.Start(startInfo);

			// Fail if value not returned
			if (process == null)
				throw (new InvalidOperationException("Unable to open file dialog."));

			try {
				FileDialogVisible = true;
				if (FileDialogVisibleChanged != null)
					FileDialogVisibleChanged(process, EventArgs.Empty);
			}
			catch {
			}
			// Blocks the caller until the dialog exits, polling every 10 ms and pumping messages
			// so the window stays responsive; other UI events can run reentrantly meanwhile.
			while (true) {
				if (process.HasExited) {
					try {
						FileDialogVisible = false;
						if (FileDialogVisibleChanged != null)
							FileDialogVisibleChanged(process, EventArgs.Empty);
					}
					catch {
					}
					break;
				}
				Application.DoEvents();
				Thread.Sleep(10);
			}

			// Get result
			string result = "";
			try {
				// The dialog leaves its result in this key's default value; a missing key throws,
				// which is swallowed and leaves the result empty.
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\OpenFileDialog");
				result = rk.GetValue("", "").ToString();
				rk.Close();
			}
			catch (Exception) {
			}

			// Split filenames and return result
			List<string> list = result.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			if (list.Count > 1) {
				for (int i = 1; i < list.Count; i++)
					list[i] = list[0] + "\\" + list[i];
				list.RemoveAt(0);
			}
			return list;
		}
	}
}
