/*
 * Builds a crash report from an exception and keeps it as JSON text in PlatformStorage until it is
 * sent. Init creates the collector and publishes it as Current, and the Set methods return it so
 * settings can be chained. Collect writes one report per call, and SendReportsAsync later hands
 * each kept report to the ICrashSender.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Core.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Core.Crashes
{
    /// <summary>
    /// Turns unhandled exceptions into crash reports kept in the platform storage, and sends the
    /// kept reports later. One collector serves the process: Init sets Current.
    /// </summary>
    public class CrashCollector
    {
        readonly PlatformStorage _storage;
        readonly PlatformInfoWriter _platformInfoWriter;
        readonly ICrashSender _sender;
        /// <summary>
        /// These defaults hold until SetExceptionWriter or SetDescriptionLoader replaces them; the
        /// default description is the exception's full ToString text.
        /// </summary>
        MonoExceptionWriter _exceptionWriter = new MonoExceptionWriter();
        Func<Exception, string> _descriptionLoader = e => e.ToString();
        string _contactEmail;
        string _contactName;
        string _userId;

        CrashCollector(PlatformStorage storage, PlatformInfoWriter platformInfoWriter, ICrashSender sender)
        {
            _storage = storage;
            _platformInfoWriter = platformInfoWriter;
            _sender = sender;
        }

        public static CrashCollector Current { get; private set; }

        /// <summary>
        /// Raised when collecting a crash fails itself; the failure does not escape Collect.
        /// </summary>
        public event Action<Exception> InternalExceptionOccured;

        public static CrashCollector Init(PlatformStorage storage, PlatformInfoWriter platformInfoWriter, ICrashSender sender)
        {
            // A second Init replaces Current; the earlier collector stays usable by whoever holds
            // it.
            return Current = new CrashCollector(storage, platformInfoWriter, sender);
        }

        public CrashCollector SetExceptionWriter(MonoExceptionWriter writer)
        {
            _exceptionWriter = writer;
            return this;
        }

        public CrashCollector SetDescriptionLoader(Func<Exception, string> loader)
        {
            _descriptionLoader = loader;
            return this;
        }

        public CrashCollector SetContactInfo(string email, string name)
        {
            _contactEmail = email;
            _contactName = name;
            return this;
        }

        public CrashCollector SetUserId(string userId)
        {
            _userId = userId;
            return this;
        }

        public void Collect(Exception exception)
        {
            try
            {
                // The same id goes into both the log and the report, which ties the two together.
                var id = Guid.NewGuid().ToString();
                // Every log is marked fatal and stamped with UTC time; a null user id is kept as a
                // null value.
                var log = new JObject
                {
                    ["type"] = "managedError",
                    ["id"] = id,
                    ["timestamp"] = DateTime.UtcNow,
                    ["processId"] = Process.GetCurrentProcess().Id,
                    ["fatal"] = true,
                    ["userId"] = _userId,
                    ["exception"] = _exceptionWriter.Write(exception)
                };
                _platformInfoWriter.Write(log);

                var description = _descriptionLoader(exception);
                // Email is prefixed first and Name second, so the name ends up on top: Name: N,
                // then Email: E, then the description, each line ending in CRLF.
                if (_contactEmail != null)
                    description = $"Email: {_contactEmail}\r\n{description}";
                if (_contactName != null)
                    description = $"Name: {_contactName}\r\n{description}";

                var report = new CrashReport { Id = id, Log = log, Description = description };
                _storage.SaveReport(JsonConvert.SerializeObject(report));
            }
            catch (Exception e)
            {
                // Any failure, including one thrown by the description loader or by storage, drops
                // this report and goes only to the event; with no subscriber it is lost.
                InternalExceptionOccured?.Invoke(e);
            }
        }

        /// <summary>
        /// Sends every kept report, oldest first; a report is dropped once it is sent and kept
        /// for the next launch when sending fails.
        /// </summary>
        public async Task SendReportsAsync()
        {
            foreach (var name in _storage.GetReportNames())
            {
                var report = JsonConvert.DeserializeObject<CrashReport>(_storage.ReadReport(name));
                // A false result keeps the file for a later try. An exception from the sender, or
                // a report that fails to read, escapes and leaves this report and the remaining
                // ones kept.
                if (await _sender.SendAsync(report))
                    _storage.DeleteReport(name);
            }
        }

        /// <summary>
        /// Removes every kept report without sending it.
        /// </summary>
        public void DeleteReports()
        {
            foreach (var name in _storage.GetReportNames())
                _storage.DeleteReport(name);
        }
    }
}
