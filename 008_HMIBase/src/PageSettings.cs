/*
 * Holds page-level display settings read from an XML file and reloads them whenever the file is
 * written. Initialize must be called first: it stores the path, loads the settings once and starts
 * a FileSystemWatcher. After that, each write to the file reloads the properties and then raises
 * OnChange on a thread-pool task. Dispose stops the watcher.
 */
using System.Xml.Linq;

namespace HMI_Base
{
    public class PageSettings : IDisposable
    {
        private FileSystemWatcher _fileWatcher;

        public string PageTitle { get; private set; } = "";
        public string BackgroundColor { get; private set; } = "";
        /// <summary>
        /// Defaults to 1000 and keeps its current value when the file has no UpdateTime element or
        /// that element is empty.
        /// </summary>
        public uint UpdateTime { get; private set; } = 1000;

        private String _xmlFilePath = "HMI_PageSettings.xml";
        /// <summary>
        /// Unlike the three properties above, these have public setters, but the next load
        /// overwrites them, with null if the element is missing.
        /// </summary>
        public string BackgroundImage { get; set; }
        public string BackgroundSize { get; set; }
        public string BackgroundPosition { get; set; }
        public string PageHeight_Px { get; set; }

        /// <summary>
        /// The constructor loads nothing, so values stay at their defaults until Initialize runs.
        /// </summary>
        public PageSettings()
        {

        }

        public void Initialize(string xmlFilePath)
        {
            // An empty path leaves the settings at their defaults and starts no watcher. A null
            // path throws NullReferenceException here.
            if (xmlFilePath.Length == 0)
                return; // 그냥 Return을 시킨다

            _xmlFilePath = xmlFilePath;

            LoadSettings();

            // The watcher watches the file's own folder, filtered to that one file name; a path
            // with no folder part is in the working folder. A watcher of an earlier call is let go.
            _fileWatcher?.Dispose();
            _fileWatcher = new FileSystemWatcher(Path.GetDirectoryName(Path.GetFullPath(_xmlFilePath)))
            {
                Filter = Path.GetFileName(_xmlFilePath),
                NotifyFilter = NotifyFilters.LastWrite
            };

            // The handler runs on a watcher thread, so reloading and the OnChange call happen off
            // the caller's thread.
            _fileWatcher.Changed += (sender, e) => OnFileChanged();
            _fileWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Handlers are started with Task.Run and are not awaited. With several subscribers,
        /// invoking the delegate returns only the last handler's task.
        /// </summary>
        public event Func<Task> OnChange;

        /// <summary>Stops watching the file.</summary>
        public void Dispose()
        {
            _fileWatcher?.Dispose();
        }

        private void OnFileChanged()
        {
            // The reload happens before OnChange is raised, so subscribers read the new values.
            LoadSettings(); // 변경된 Setting 로드

            // https://stackoverflow.com/questions/38742973/how-can-i-raise-task-event-in-c-sharp
            if (OnChange != null)
                Task.Run(async () => await OnChange());
        }

        private void LoadSettings()
        {
            // Every exception, including one from a document with no root, is swallowed. Any
            // properties assigned before the failure keep their new values.
            try
            {
                // If the file is missing, all properties stay as they were.
                if (File.Exists(_xmlFilePath))
                {
                    XDocument xml = XDocument.Load(_xmlFilePath);

                    // A missing element gives null, which replaces any earlier value.
                    PageTitle = xml.Root.Element("PageTitle")?.Value;
                    BackgroundColor = xml.Root.Element("BackgroundColor")?.Value;
                    string updateTimeString = xml.Root.Element("UpdateTime")?.Value;
                    if (updateTimeString != null && updateTimeString != "")
                    {
                        // For example, "500" gives 500, while "abc" or "-5" gives 1000 because
                        // uint parsing rejects negative numbers.
                        UpdateTime = uint.TryParse(updateTimeString, out uint updatetime) ? updatetime : 1000;
                    }
                    PageHeight_Px = xml.Root.Element("PageHeight_Px")?.Value;
                    BackgroundImage = xml.Root.Element("BackgroundImage")?.Value;
                    BackgroundSize = xml.Root.Element("BackgroundSize")?.Value;
                    BackgroundPosition = xml.Root.Element("BackgroundPosition")?.Value;
                }
            }
            catch
            {
            }
        }
    }
}
