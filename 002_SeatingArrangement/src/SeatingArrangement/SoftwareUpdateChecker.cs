using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;

namespace SeatingArrangement
{
    /// <summary>
    /// Asks the update server for the version of the newest published SeatArrLib.dll and compares
    /// it with the running one. The version file sits beside the published DLLs:
    /// &lt;SeatingArrangement&gt;&lt;Version&gt;1.0.1.0&lt;/Version&gt;&lt;/SeatingArrangement&gt;
    /// The events are raised on the worker thread.
    /// </summary>
    public static class SoftwareUpdateChecker
    {
        public const string VersionInfoUrl = "http://data.updates.example/Downloads/Updates/version.xml";

        public static event EventHandler CheckCompleted;
        public static event EventHandler NewVersionDetected;

        private static Exception error;
        private static Version newVersion;

        public static Exception Error { get { return error; } }
        public static Version NewVersion { get { return newVersion; } }
        public static bool IsNewVersionAvailable { get { return newVersion != null; } }

        public static void CheckInBackgroundThread()
        {
            Thread thread = new Thread(new ThreadStart(check));
            thread.IsBackground = true;
            thread.Start();
        }

        private static void check()
        {
            Exception ex;
            string versionInfo = DataExchange.DownloadText(VersionInfoUrl, out ex);

            Version found = null;
            if (ex == null)
            {
                string version = ParseXmlForVersionInfo(versionInfo);
                if (version == null)
                    ex = new FormatException("The version info file could not be parsed.");
                else if (IsVersionNewer(new Version(version)))
                    found = new Version(version);
            }
            error = ex;
            newVersion = found;

            if (CheckCompleted != null)
                CheckCompleted(null, EventArgs.Empty);
            if (found != null && NewVersionDetected != null)
                NewVersionDetected(null, EventArgs.Empty);
        }

        /// <summary>
        /// The version text of the version info file, or null when it holds none.
        /// </summary>
        public static string ParseXmlForVersionInfo(string xml)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);
                XmlNode node = xmlDoc.SelectSingleNode("SeatingArrangement/Version");
                if (node == null)
                    return null;
                string version = node.InnerText.Trim();
                new Version(version);
                return version;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool IsVersionNewer(Version version)
        {
            return version.CompareTo(DataStore.AssemblyVersion) > 0;
        }

        /// <summary>
        /// True when the downloaded DLL carries a valid strong-name signature made with the key of
        /// the running library; only such an update is loaded and saved.
        /// </summary>
        public static bool IsSignedLikeThisLibrary(byte[] data)
        {
            string fileName = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(fileName, data);
                byte[] publicKey = typeof(SoftwareUpdateChecker).Assembly.GetName().GetPublicKey();
                // Mono does not check strong-name signatures itself; its Mono.Security does.
                Type monoStrongName = Type.GetType("Mono.Security.StrongName, Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
                if (monoStrongName != null)
                    return (bool)monoStrongName.GetMethod("Verify", new Type[] { typeof(string) }).Invoke(Activator.CreateInstance(monoStrongName, publicKey), new object[] { fileName });
                bool wasVerified = false;
                return Convert.ToBase64String(System.Reflection.AssemblyName.GetAssemblyName(fileName).GetPublicKey()) == Convert.ToBase64String(publicKey)
                    && StrongNameSignatureVerificationEx(fileName, true, ref wasVerified);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        private static extern bool StrongNameSignatureVerificationEx(string wszFilePath, bool fForceVerification, ref bool pfWasVerified);
    }
}
