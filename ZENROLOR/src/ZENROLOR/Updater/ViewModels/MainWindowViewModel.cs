/*
 * A view model for a WPF updater window that checks a web service for a newer version of a named
 * program and installs it. CheckCommand posts SoftwareName and Version, and stores the reply's
 * availability, LastVersion and DownloadUrl. UpdateCommand then downloads that URL and unpacks the
 * zip into a temp folder. It kills the process given by ProcessId, copies the unpacked files over
 * this application's base directory, restarts the killed executable and shuts this application
 * down. Each property change raises PropertyChanged so bound views refresh.
 */
using Welnofen.Wpf.Base;
using ZENROLOR.Updater.Models;
using Ionic.Zip;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Input;

namespace ZENROLOR.Updater.ViewModels
{
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        #region [ Event(s) ]

        /// <summary>
        /// Raised with false by the cancel command; the constructor attaches an empty handler, so
        /// raising it never meets a null delegate.
        /// </summary>
        public event Action<bool> OnClose;

        #endregion

        #region [ Properties ]

        string _softwareName;
        public string SoftwareName
        {
            get { return _softwareName; }
            set { _softwareName = value; OnPropertyChanged("SoftwareName"); }
        }

        string _version;
        public string Version
        {
            get { return _version; }
            set { _version = value; OnPropertyChanged("Version"); }
        }

        /// <summary>
        /// Id of the running program to replace; the update kills it and later starts its
        /// executable again.
        /// </summary>
        int _processId;
        public int ProcessId
        {
            get { return _processId; }
            set { _processId = value; OnPropertyChanged("ProcessId"); }
        }

        bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; OnPropertyChanged("IsLoading"); }
        }

        bool _isUpdateAvailable;
        public bool IsUpdateAvailable
        {
            get { return _isUpdateAvailable; }
            set { _isUpdateAvailable = value; OnPropertyChanged("IsUpdateAvailable"); }
        }

        string _lastVersion;
        public string LastVersion
        {
            get { return _lastVersion; }
            set { _lastVersion = value; OnPropertyChanged("LastVersion"); }
        }

        string _status;
        public string Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("Status"); }
        }

        string _message;
        public string Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }
        
        /// <summary>
        /// Set only by a successful check and cleared to null on a failed one, so an update started
        /// without a successful check has no URL to download.
        /// </summary>
        string _downloadUrl;
        public string DownloadUrl
        {
            get { return _downloadUrl; }
            set { _downloadUrl = value; OnPropertyChanged("DownloadUrl"); }
        }
        #endregion

        #region [ Command(s) ]

        public ICommand CheckCommand { get; set; }
        public ICommand UpdateCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        #endregion
        
        #region [ Constructor ]
        public MainWindowViewModel()
        {
            OnClose += (result) =>
            {

            };

            CheckCommand = new ReplyCommand(CheckCommand_Reply, item => true);
            UpdateCommand = new ReplyCommand(UpdateCommand_Reply, item => true);
            CancelCommand = new ReplyCommand(CancelCommand_Reply, item => true);
        }

        #endregion

        #region [ Reply(s) ]

        /// <summary>
        /// The blocking upload runs on a worker task. Its reply bytes are decoded as UTF-8 and
        /// deserialized, and the result fills the bound properties. Any exception is shown in a
        /// message box, and IsLoading is reset in finally either way.
        /// </summary>
        async void CheckCommand_Reply(object obj)
        {
            try
            {
                IsLoading = true;
                Status = "Check latest version...";
                using (WebClient objWebClient = new WebClient())
                {
                    byte[] response = null;

                    await System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        response = objWebClient.UploadValues("https://updates.example/api/update/", new NameValueCollection()
                        {
                            { "SoftwareName", SoftwareName },
                            { "Version", Version }
                        });
                    });

                    var result = System.Text.Encoding.UTF8.GetString(response).DeserializeObject<SoftwareResponseModel>() as SoftwareResponseModel;

                    // IsUpdateAvailable mirrors the reply's success flag, so a failed check leaves
                    // it false.
                    IsUpdateAvailable = result.IsSuccess;
                    LastVersion = result.LastVersion;
                    
                    if (result.IsSuccess)
                    {
                        DownloadUrl = result.DownloadUrl;

                        Status = "Update Available";
                        Message = "The new vesion is available, Do you want to get this version";
                    }
                    else
                    {
                        DownloadUrl = null;

                        Status = result.Message;
                        Message = result.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                DownloadUrl = null;

                Status = "Error";
                Message = ex.ToString();

                MessageBox.Show(ex.ToString(), "CheckCommand_Reply");
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// The previous IsUpdateAvailable value is saved and restored in finally, so a failed
        /// update leaves the availability as it was. Download, extraction, kill, copy and restart
        /// all run on a worker task, in that order.
        /// </summary>
        async void UpdateCommand_Reply(object obj)
        {
            var lastIsUpdateAvailable = IsUpdateAvailable;

            try
            {
                IsLoading = true;
                IsUpdateAvailable = false;

                using (WebClient objWebClient = new WebClient())
                {
                    byte[] response = null;

                    await System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        response = objWebClient.DownloadData(DownloadUrl);

                        // For example, a temp path of C:\Temp\, SoftwareName App and LastVersion
                        // 2.1 give C:\Temp\App\2.1\.
                        string folderName = string.Format("{0}{1}\\{2}\\", System.IO.Path.GetTempPath(), SoftwareName, LastVersion);

                        // Any earlier extraction of the same version is removed first, so stale
                        // files are not copied along with the new ones.
                        DeleteFolder(folderName);

                        Directory.CreateDirectory(folderName);

                        var stream = new MemoryStream(response);
                        using (ZipFile zip = ZipFile.Read(stream))
                            zip.ExtractAll(folderName);

                        // The file list is taken before the kill so the copy loop only sees the
                        // unpacked files.
                        var files = Directory.GetFiles(folderName, "*.*", SearchOption.AllDirectories);
                        var objProcess = Process.GetProcessById(ProcessId);
                        // The executable path is read while the process still runs, because its
                        // main module cannot be read after it exits.
                        var exeName = objProcess.MainModule.FileName;

                        objProcess.Kill();

                        // Kill does not wait for the process to end, so the pause gives it time to
                        // exit and release its files before they are overwritten.
                        System.Threading.Thread.Sleep(2000);

                        var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

                        foreach (var file in files)
                        {
                            // The path after the temp folder prefix is appended to the base
                            // directory, so C:\Temp\App\2.1\bin\a.dll goes to the base directory
                            // plus bin\a.dll.
                            var destFile = baseDirectory + file.Substring(folderName.Length);

                            CopyFile(file, destFile, true);
                        }

                        Process.Start(exeName);
                    });

                    // After the await this runs back on the UI thread, and it is reached only if
                    // every step on the task succeeded.
                    Application.Current.Shutdown(0);
                }
            }
            catch (Exception ex)
            {
                Status = "Error";
                Message = ex.ToString();

                MessageBox.Show(ex.ToString(), "UpdateCommand_Reply");
            }
            finally
            {
                IsLoading = false;
                IsUpdateAvailable = lastIsUpdateAvailable;
            }
        }

        void CancelCommand_Reply(object obj)
        {
            OnClose(false);
        }

        #endregion

        #region [ Method(s) ]
        /// <summary>
        /// Read-only flags are cleared first, because a recursive Directory.Delete fails on
        /// read-only files.
        /// </summary>
        void DeleteFolder(string folderPath)
        {
            if (Directory.Exists(folderPath))
            {
                foreach (string file in Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories))
                    File.SetAttributes(file, File.GetAttributes(file) & ~FileAttributes.ReadOnly);

                Directory.Delete(folderPath, true);
            }
        }

        /// <summary>
        /// Returns silently when the source is missing, or when the destination exists and
        /// overwrite is false. It creates the destination folder as needed.
        /// </summary>
        void CopyFile(string sourceFileName, string destFileName, bool overwrite)
        {
            try
            {
                if (!File.Exists(sourceFileName))
                    return;

                if (!overwrite && File.Exists(destFileName))
                    return;

                if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                    Directory.CreateDirectory(Path.GetDirectoryName(destFileName));

                // Read-only is cleared on both files so an overwriting File.Copy does not fail on
                // a read-only destination.
                File.SetAttributes(sourceFileName, File.GetAttributes(sourceFileName) & ~FileAttributes.ReadOnly);

                if (File.Exists(destFileName))
                    File.SetAttributes(destFileName, File.GetAttributes(destFileName) & ~FileAttributes.ReadOnly);

                File.Copy(sourceFileName, destFileName, true);
            }
            catch (Exception ex)
            {
                // The rethrown exception names both paths and keeps the original as its inner
                // exception.
                throw new Exception(string.Format("CopyFile Method : {0} Source File = {1} {0} Dest File = {2} {0} {3}", Environment.NewLine, sourceFileName, destFileName, ex.Message), ex);
            }
        }
        #endregion

        #region [ INotifyPropertyChanged implementation ]

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local first so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
