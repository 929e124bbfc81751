/*
 * Launches the program by loading its main form from a DLL kept in a per-machine data folder
 * rather than next to the executable. Main first seeds that folder from the installed DLL, then
 * applies any downloaded update, then creates the form by reflection and runs it. An update is
 * accepted only if it carries a strong-name signature made with the installed DLL's key and is
 * newer than the current copy. Each overwrite keeps a ".bak" copy, which loading falls back to if
 * the current DLL is not a valid assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class StartSeatArr
    {
        /// <summary>
        /// Holds the form created from the loaded DLL; it stays null when loading fails, and Main
        /// then exits without running a message loop.
        /// </summary>
        static Form application, splashScreen;

        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // The order matters: the Updates folder must exist before updateDllFile lists it, and
            // the executable copy must be seeded before an update is compared against it and
            // before the form is loaded.
            createRequiredFolders();
            updateDllFile();

            application = getFormFromDllFile("SeatingArrangement.SeatArrMain");
            if (application != null) {
                try{
                    Application.Run(application);
                } catch (Exception ex) {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        static Form getFormFromDllFile(string className)
        {
            Form formToLoad = null;
            try
            {
                // The DLL is loaded from the data folder, so an update there takes effect without
                // replacing the installed file.
                Assembly assembly = Assembly.LoadFile(ExecutableDllFilePath);
                formToLoad = assembly.CreateInstance(className) as Form;
            }
            catch (BadImageFormatException ee_Bad)
            {
                // On a corrupt image the bad copy is dropped and the backup restored; the move
                // consumes the ".bak", so the retry cannot recurse more than once.
                File.Delete(ExecutableDllFilePath);
                if (File.Exists(ExecutableDllFilePath + ".bak")) {
                    File.Move(ExecutableDllFilePath + ".bak", ExecutableDllFilePath);
                    formToLoad = getFormFromDllFile(className);
                }
                else MessageBox.Show(ee_Bad.ToString());
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
            return formToLoad;
        }

        /// <summary>
        /// createRequiredFolders
        /// </summary>
        static void createRequiredFolders()
        {
            // The folder chain is created up to Updates, which also creates the Bin folder the
            // executable copy lives in.
            if (!Directory.Exists(DownloadedUpdatesFolder))
            {
                Directory.CreateDirectory(DownloadedUpdatesFolder);
            }

            if (File.Exists(ExecutableDllFilePath))
            {
                System.Diagnostics.FileVersionInfo fvm_Installed = System.Diagnostics.FileVersionInfo.GetVersionInfo(InstalledDllFilePath);
                System.Diagnostics.FileVersionInfo fvm_Executable = System.Diagnostics.FileVersionInfo.GetVersionInfo(ExecutableDllFilePath);

                Version v_Installed = new Version(fvm_Installed.FileVersion);
                Version v_Executable = new Version(fvm_Executable.FileVersion);

                //if the bin version is older than the installed version, or not signed with its key, then need to copy over it
                if (v_Installed.CompareTo(v_Executable) > 0 || !isSignedLikeInstalledDll(ExecutableDllFilePath))
                {
                    try
                    {
                        Console.Write("Deleting older dll file at {0}... ", ExecutableDllFilePath);
                        File.Delete(ExecutableDllFilePath);
                        Console.WriteLine("Deleted!");
                    }
                    catch
                    {
                        // A failed delete leaves the old copy in place, and the copy step below is
                        // then skipped because the file still exists.
                        Console.WriteLine("Failed!");
                    }
                }
            }

            if (!File.Exists(ExecutableDllFilePath))
            {
                // The file is absent here, so the version check in the copy is skipped and the
                // installed DLL is copied unconditionally.
                copyDllFileToExecutableFolder(InstalledDllFilePath, true);
            }
        }

        /// <summary>
        /// copyDllFileToExecutableFolder
        /// </summary>
        /// <param name="sourceFilename"></param>
        /// <param name="doOnlyIfNewer"></param>
        static void copyDllFileToExecutableFolder(string sourceFilename, bool doOnlyIfNewer)
        {
            if ( File.Exists(ExecutableDllFilePath) )
            {
                if (doOnlyIfNewer)
                {
                    System.Diagnostics.FileVersionInfo fvm_Source = System.Diagnostics.FileVersionInfo.GetVersionInfo(sourceFilename);
                    System.Diagnostics.FileVersionInfo fvm_Executable = System.Diagnostics.FileVersionInfo.GetVersionInfo(ExecutableDllFilePath);

                    Version v_Source = new Version(fvm_Source.FileVersion);
                    Version v_Executable = new Version(fvm_Executable.FileVersion);

                    //if equel or older than the bin version 
                    if (v_Source <= v_Executable) return;
                }
                // The backup is made only when overwriting an existing copy; it is what
                // getFormFromDllFile restores after a BadImageFormatException.
                File.Copy(ExecutableDllFilePath, ExecutableDllFilePath + ".bak", true);
            }

            File.Copy(sourceFilename, ExecutableDllFilePath, true);
            // Resetting the attributes keeps a read-only flag carried over by the copy from
            // blocking a later delete or overwrite.
            File.SetAttributes(ExecutableDllFilePath, FileAttributes.Normal);
        }

        /// <summary>
        /// updateDllFile
        /// </summary>
        static void updateDllFile()
        {
            // The search pattern is the plain DLL name, so only a file of exactly that name in the
            // Updates folder matches.
            string[] downloadedDllFiles = Directory.GetFiles(DownloadedUpdatesFolder, DllFileName);
            if (downloadedDllFiles.Length > 0)
            {
                try
                {
                    //There can be only one downloaded installation file at a time.

                    string fileName = downloadedDllFiles[0];

                    if (isSignedLikeInstalledDll(fileName)) copyDllFileToExecutableFolder(fileName, true);

                    // The download is removed whether it was rejected, older or applied, so it is
                    // not retried; if the copy throws, this line is skipped and the file stays for
                    // the next start.
                    File.Delete(fileName);
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.ToString(), "Failed to Update DLL File");
                }
            }
        }

        /// <summary>
        /// True when the DLL carries a valid strong-name signature made with the key of the installed DLL
        /// </summary>
        static bool isSignedLikeInstalledDll(string fileName)
        {
            try
            {
                // The installed DLL next to the executable supplies the reference key that every
                // candidate must match.
                byte[] publicKey = AssemblyName.GetAssemblyName(InstalledDllFilePath).GetPublicKey();
                // Mono does not check strong-name signatures itself; its Mono.Security does.
                Type monoStrongName = Type.GetType("Mono.Security.StrongName, Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
                // When the Mono type resolves, its Verify checks the file against the given key;
                // otherwise the public keys are compared by their Base64 form, and the native
                // check runs only when they match.
                if (monoStrongName != null)
                    return (bool)monoStrongName.GetMethod("Verify", new Type[] { typeof(string) }).Invoke(Activator.CreateInstance(monoStrongName, publicKey), new object[] { fileName });
                bool wasVerified = false;
                return Convert.ToBase64String(AssemblyName.GetAssemblyName(fileName).GetPublicKey()) == Convert.ToBase64String(publicKey)
                    && StrongNameSignatureVerificationEx(fileName, true, ref wasVerified);
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or an unreadable assembly, counts as not
                // signed.
                return false;
            }
        }

        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        static extern bool StrongNameSignatureVerificationEx(string wszFilePath, bool fForceVerification, ref bool pfWasVerified);

        /// <summary>
        /// CommonApplicationPath
        /// </summary>
        public static string CommonApplicationPath
        {
            get {
                // ProductName comes from the entry assembly's attributes, so it names the
                // per-product folder under the common application data folder.
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + Application.ProductName;
            }
        }

        /// <summary>
        /// InstalledDllFilePath
        /// </summary>
        public static string InstalledDllFilePath
        {
            // StartupPath is the executable's folder, where the installed DLL sits.
            get { return Application.StartupPath + Path.DirectorySeparatorChar + DllFileName; }
        }

        /// <summary>
        /// DLL File Name
        /// </summary>
        public static string DllFileName
        {
            get { return "SeatArrLib.dll"; }
        }

        public static string ExecutableDllFolder
        {
            get { return CommonApplicationPath + Path.DirectorySeparatorChar + "Bin"; }
        }


        /// <summary>
        /// DownloadedUpdatesFolder
        /// </summary>
        public static string DownloadedUpdatesFolder
        {
            get {
                return ExecutableDllFolder + Path.DirectorySeparatorChar + "Updates";
            }
        }

        /// <summary>
        /// ExecutableDllFilePath
        /// </summary>
        public static string ExecutableDllFilePath
        {
            get
            {
                return ExecutableDllFolder + Path.DirectorySeparatorChar + DllFileName;
            }
        }
    }
}
