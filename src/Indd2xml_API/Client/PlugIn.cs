/*
 * Loads plug-in classes from DLLs named XI2X*.dll in the user's application-data folder and hands
 * them out by file name. LoadPlugIns creates one instance of each class implementing
 * Indd2xml_PlugIn.Client.IPlugIn and stores it by the DLL's file name, logging and skipping any
 * file that fails. SetPlugIn looks an instance up by that key and points its Host back at this
 * loader, so it finds nothing until LoadPlugIns has run.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using Indd2xml_PlugIn.Client;
using System.Collections;
using NLog;

namespace Indd2xml_API.Client {
    public class PlugIn {
	
        #region Member
            
        /// <summary>
        /// Keys are DLL file names including ".dll"; values are IPlugIn instances.
        /// </summary>
        private Hashtable PlugIns { get; set; }
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructor

        public PlugIn() {
            
            PlugIns = new Hashtable();
        }

        #endregion

        public void LoadPlugIns() {

            string AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"IXVEZO", "Indd2xml", "PlugIn");
            Uri u = new Uri(AppDataPath);
            
            // This call is outside the per-file try, so a missing plug-in folder throws to the
            // caller instead of being logged.
            string[] FilesList = Directory.GetFiles(u.LocalPath, "XI2X*.dll");
            
            Assembly PlugInDLL;
            Type[] types;

            foreach (string FilePath in FilesList) {

                try {
                    PlugInDLL = Assembly.LoadFrom(FilePath);
                    types = PlugInDLL.GetTypes();

                    foreach (Type type in types) {


                    if(type.IsClass && type.GetInterface("IPlugIn") != null && type.GetInterface("IPlugIn").FullName == "Indd2xml_PlugIn.Client.IPlugIn") { 
                            // Keyed by file name; a second matching type in the same file throws
                            // on Add, and the catch then logs it and skips the rest of that file.
                            PlugIns.Add(Path.GetFileName(FilePath), (IPlugIn)PlugInDLL.CreateInstance(type.FullName));
                        }
                        
                    }

                    PlugInDLL = null;
                } catch (Exception exception) {
                    log.ErrorException(string.Format("Could not load the plug-in: {0} - error: {1}", FilePath, exception.Message), exception);
                }
            }




        }

        /// <summary>
        /// Returns null for an unknown key; a known key returns the same stored instance on every
        /// call, with Host reassigned each time.
        /// </summary>
        public IPlugIn SetPlugIn(string plugInName) {

            IPlugIn plugIn = null;
            if (PlugIns.Contains(plugInName)) {
                plugIn = ((IPlugIn)PlugIns[plugInName]);
                plugIn.Host = this;

            }

            return plugIn;
        }
    }
}
