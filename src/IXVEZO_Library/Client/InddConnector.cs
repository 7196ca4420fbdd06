using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using NLog;

namespace IXVEZO_Library.Client
{
    /// <summary>
    /// Holds the application reached through COM and the document opened in it.
    /// </summary>
    public class InddConnector
    {
        #region Private attributes

        private readonly Logger _log;

        #endregion

        #region Properties

        public InDesign.Application CurrentApplication { get; protected set; }
        public InDesign.Document CurrentDocument { get; protected set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the application from its ProgId, "InDesign.Application" when none is given.
        /// </summary>
        public InddConnector(string inddConfiguration, Logger log)
        {
            _log = log;
            CurrentApplication = (InDesign.Application)Interaction.CreateObject(inddConfiguration ?? "InDesign.Application");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens the file, or a copy of it in the temporary folder when openCopy is set, so that
        /// the original stays untouched.
        /// </summary>
        public InDesign.Document LoadDocument(string fileName, bool openCopy)
        {
            if (openCopy)
            {
                string copyName = Path.Combine(Path.GetTempPath(), Path.GetFileName(fileName));
                File.Copy(fileName, copyName, true);
                fileName = copyName;
            }

            _log.Info("Opening the document {0}", fileName);
            return CurrentApplication.Open(fileName);
        }

        /// <summary>
        /// Releases the document and the application.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Release(CurrentDocument);
            Release(CurrentApplication);
            CurrentDocument = null;
            CurrentApplication = null;
        }

        private static void Release(object comObject)
        {
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
        }

        #endregion
    }
}
