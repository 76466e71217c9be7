using System;
using System.Collections.Generic;

namespace Core.Storage
{
    /// <summary>
    /// Keeps crash reports as files of one directory until they are sent.
    /// </summary>
    public class PlatformStorage
    {
        const string ReportExtension = ".crash";

        readonly StorageDirectory _directory;

        public PlatformStorage(StorageDirectory directory)
        {
            _directory = directory;
        }

        /// <summary>
        /// Stores the report under a new unique name and returns that name.
        /// </summary>
        public string SaveReport(string report)
        {
            var name = Guid.NewGuid().ToString("N") + ReportExtension;
            _directory.WriteText(name, report);
            return name;
        }

        public IEnumerable<string> GetReportNames()
        {
            return _directory.GetFileNames(ReportExtension);
        }

        public string ReadReport(string name)
        {
            return _directory.ReadText(name);
        }

        public void DeleteReport(string name)
        {
            _directory.Delete(name);
        }
    }
}
