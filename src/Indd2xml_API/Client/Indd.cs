/*
 * Opens an InDesign document through the base connector and hands it to extractor classes.
 * LoadIndesignFile has to run first: it sets CurrentDocument and DocumentName, and it saves the
 * document's view settings before switching them to points with a page-origin ruler.
 * CreateBasicXml, AnalyseBasicXml and DrawStructure each build a new worker from Preferences, the
 * current document, the application and the log, and return false after logging when that worker
 * fails. Dispose puts the saved view settings back before calling the base Dispose.
 */
using System;
using Indd2xml_PlugIn.Client;
using InDesign;

using NLog;
using IXVEZO_Library.Client;
using System.IO;

namespace Indd2xml_API.Client
{
    public partial class Indd : InddConnector,IDisposable
    {


        #region Private

        #region Private attributes

        private Logger _log;
        private bool _isDisposed;

        /// <summary>
        /// The document's view settings as they were before SetPreferences changed them. It stays
        /// null until a file loads, and then Dispose has nothing to restore.
        /// </summary>
        private PreferencesDocument _preferencesDocument;
        private InDesign.idUserInteractionLevels _appUserInteract;

        #endregion

        #region private properties
        private string DocumentName { get; set; }
        private Preferences Preferences { get; set; }

        #endregion

        #endregion



        #region Constructor and destructor

        public Indd(Preferences preferences , Logger log, string inddConfiguration = null): base(inddConfiguration,log)
        {
            _log = log;
            Preferences = preferences;
        }

        /// <summary>
        /// Runs Dispose(false), so only the base cleanup happens here and the saved view settings
        /// are not written back.
        /// </summary>
        ~Indd()
        {
            _log.Trace("Disposing the Indd Object");
            Dispose(false);
        }

        #endregion

        #region Public Methods

        public void Dispose()
        {
            Dispose(true);
            // After Dispose(true), this forces a collection and does not return until the queued
            // finalizers have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Runs once: puts the view settings saved by SetPreferences back on the document, then
        /// lets the connector release the document and the application.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag makes any second call return at once, such as the finalizer after an
            // explicit Dispose.
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;

            // Settings are restored only on an explicit Dispose, with a document loaded and its
            // settings saved.
            if (disposing && CurrentDocument != null && _preferencesDocument != null)
            {
                CurrentDocument.ViewPreferences.HorizontalMeasurementUnits = _preferencesDocument.DocHorizontalUnits;
                CurrentDocument.ViewPreferences.VerticalMeasurementUnits = _preferencesDocument.DocVerticalUnits;
                CurrentDocument.ViewPreferences.RulerOrigin = _preferencesDocument.DocRulerOrigine;
                CurrentDocument.ZeroPoint = _preferencesDocument.ZeroPoint;
                CurrentDocument.GuidePreferences.GuidesLocked = _preferencesDocument.IsGuidesLocked;
            }

            base.Dispose(disposing);
        }



        /// <summary>
        /// Copies the units, ruler origin, zero point and guide lock into a new
        /// PreferencesDocument, then sets both units to points, the ruler to page origin, the zero
        /// point to (0, 0) and unlocks the guides. A null document gets back a PreferencesDocument
        /// that nothing has filled in.
        /// </summary>
        public PreferencesDocument SetPreferences(InDesign.Document document)
        {
            var _preferences = new PreferencesDocument();

            if (document != null)
            {
                //save the origianal settings and set the new ones as we want them
                _preferences.DocHorizontalUnits = document.ViewPreferences.HorizontalMeasurementUnits;
                _preferences.DocVerticalUnits = document.ViewPreferences.VerticalMeasurementUnits;
                _preferences.DocRulerOrigine = document.ViewPreferences.RulerOrigin;
                _preferences.ZeroPoint = document.ZeroPoint;
                _preferences.IsGuidesLocked = document.GuidePreferences.GuidesLocked;

                document.ViewPreferences.HorizontalMeasurementUnits = InDesign.idMeasurementUnits.idPoints;
                document.ViewPreferences.VerticalMeasurementUnits = InDesign.idMeasurementUnits.idPoints;
                document.ViewPreferences.RulerOrigin = InDesign.idRulerOrigin.idPageOrigin;
                document.ZeroPoint = new object[] {0, 0};
                document.GuidePreferences.GuidesLocked = false;
            }

            return _preferences;
        }

        public bool LoadIndesignFile(string fileName, bool openCopy=false)
        {
            try
            {
                // A missing file, or an exception thrown while loading or setting preferences,
                // yields false.
                if (File.Exists(fileName))
                {
                    // openCopy is passed unchanged to the connector's LoadDocument.
                    CurrentDocument = LoadDocument(fileName, openCopy);
                    DocumentName = fileName;

                    // The saved originals are kept so Dispose can write them back.
                    _preferencesDocument = SetPreferences(CurrentDocument);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public bool CreateBasicXml(string fileName,IPlugIn plugIn = null)
        {
            _log.Info("Start creating the basic xml");
            // A new ExtractContent is built on every call, so nothing carries over between runs.
            // Its own failure is logged by CreateXml, and this method then logs a second, general
            // error.
            var extractor = new ExtractContent(Preferences, CurrentDocument, CurrentApplication, this._log, plugIn, DocumentName);
            if (!extractor.CreateXml(fileName))
            {
                _log.Error("Could not create the basic Xml");
                return false;
            }
            _log.Info("End creating the basic xml");
            return true;
        }

        public bool AnalyseBasicXml( string inputFileName, string sortFileName, string outputFileName,IPlugIn plugIn = null)
        {
            _log.Info("Start analysing the basic xml");
            // The three file names are passed through to AnalyseXml in the same order.
            var analyseContent = new AnalyseContent(Preferences, CurrentDocument, CurrentApplication, _log, plugIn, DocumentName);
            if (!analyseContent.AnalyseXml( inputFileName, sortFileName, outputFileName))
            {
                _log.Error("Could not analyse the xml file");
                return false;
            }

            _log.Info("End analysing the basic xml");
            return true;
        }

        public bool DrawStructure( string inputFileName, IPlugIn plugIn = null)
        {
            _log.Info("Start drawing the articles structure");

            // Unlike the other two workers, DrawArticleStructure is not given DocumentName.
            var drawArticleStructure = new DrawArticleStructure(Preferences, CurrentDocument, CurrentApplication, _log, plugIn);
            if (!drawArticleStructure.DrawStructure(inputFileName))
            {
                _log.Error("Could not draw the articles structure");
                return false;
            }

            _log.Info("End drawing the articles structure");
            return true;
        }
        #endregion
    }
}
