using System.ComponentModel;
using System.Drawing;
using Omron.FQDotNet;

namespace Omron.FQ_Control
{
    /// <summary>
    /// Component through which a form drives one sensor: it holds the sensor view model, built on
    /// the thread that builds the form, and hands each call on to it. Calls return 0 on success
    /// and the library's code otherwise.
    /// </summary>
    public class CoreRA : Component
    {
        /// <summary>
        /// Raised on the form's thread once the connection is made.
        /// </summary>
        public delegate void ProcessStartedEventHandler(object sender);

        public event ProcessStartedEventHandler ProcessStarted;

        private readonly SensorViewModel viewModel;

        public CoreRA(IContainer container)
        {
            // Adding itself to the container lets the form's container dispose this component
            // together with the form.
            container.Add(this);
            // The view model is built here so that it belongs to the thread that builds the form.
            viewModel = new SensorViewModel();
            // The sensor stays silent to callers until ProcessStarted is raised from here, with
            // this component as sender rather than the view model.
            viewModel.Connected += (sender, e) =>
            {
                // With no subscriber the connection still completes; the event is simply not
                // raised.
                if (ProcessStarted != null)
                {
                    ProcessStarted(this);
                }
            };
        }

        public string DataLoggingDirectory
        {
            // The getter reads the file-item setting, while the setter goes through the model's
            // own property, so the value read back is whatever the model stored in that setting.
            get { return viewModel.model.LoggingFileItemSetting.LoggingDataFilePath; }
            set { viewModel.model.DataLoggingDirectory = value; }
        }

        public bool DataLoggingFileSave
        {
            get { return viewModel.model.DataloggingFileSave; }
            set { viewModel.model.DataloggingFileSave = value; }
        }

        public string DataLoggingPrefix
        {
            get { return viewModel.model.LoggingFileItemSetting.LoggingDataFileName; }
            set { viewModel.model.DataLoggingPrefix = value; }
        }

        public DecimalPoint DecimalSymbol
        {
            // The enum and the model's int code must keep matching values. An int with no enum
            // member is cast without any error and comes back as an unnamed enum value.
            get { return (DecimalPoint)viewModel.model.DecimalSymbol; }
            set { viewModel.model.DecimalSymbol = (int)value; }
        }

        public Delimiter FieldSeparator
        {
            // Field and record separators share the Delimiter enum but are stored separately in
            // the model.
            get { return (Delimiter)viewModel.model.FieldSeparator; }
            set { viewModel.model.FieldSeparator = (int)value; }
        }

        public Delimiter RecordSeparator
        {
            get { return (Delimiter)viewModel.model.RecordSeparator; }
            set { viewModel.model.RecordSeparator = (int)value; }
        }

        public string ImageLoggingDirectory
        {
            get { return viewModel.model.LoggingFileItemSetting.LoggingImgFileFullPath; }
            set { viewModel.model.LoggingFileItemSetting.LoggingImgFileFullPath = value; }
        }

        public bool ImageLoggingFileSave
        {
            get { return viewModel.ImageLoggingFileSave; }
            set { viewModel.ImageLoggingFileSave = value; }
        }

        public string ImageLoggingPrefix
        {
            get { return viewModel.model.LoggingFileItemSetting.LoggingImageFileName; }
            set { viewModel.model.LoggingFileItemSetting.LoggingImageFileName = value; }
        }

        /// <summary>
        /// Width of the square the display image is fitted into.
        /// </summary>
        public int DispImageTransferSize
        {
            get { return viewModel.PictureboxSize.Width; }
            // Only one number is taken: setting 640 gives a 640 by 640 square, and the getter
            // reports the width alone.
            set { viewModel.PictureboxSize = new Size(value, value); }
        }

        public string IpAddress { get; set; }

        public bool LoggingEnabled
        {
            get { return viewModel.LoggingEnabled; }
            set { viewModel.LoggingEnabled = value; }
        }

        public bool IsConnected
        {
            get { return viewModel.IsConnected; }
        }

        /// <summary>
        /// Starts connecting to the sensor at ip; ProcessStarted tells when it is connected.
        /// </summary>
        public void ConnectStart(string ip)
        {
            viewModel.Connect(ip, "0.0.0.0");
        }

        public int ReMeasure(string imageFile)
        {
            return viewModel.ReMeasure(imageFile);
        }

        public int LoadScene(int sceneNo, string fileName)
        {
            return viewModel.LoadScene(sceneNo, fileName);
        }

        public int SaveScene(int sceneNo, string fileName)
        {
            return viewModel.SaveScene(sceneNo, fileName);
        }

        public int LoadSceneGroup(string fileName)
        {
            return viewModel.LoadSceneGroup(fileName);
        }

        public int SaveSceneGroup(string fileName)
        {
            return viewModel.SaveSceneGroup(fileName);
        }

        public int LoadCalibration(int calibrationNo, string fileName)
        {
            return viewModel.LoadCalibration(calibrationNo, fileName);
        }

        public int SaveCalibration(int calibrationNo, string fileName)
        {
            return viewModel.SaveCalibration(calibrationNo, fileName);
        }

        public int LoadCalibrationGroup(string fileName)
        {
            return viewModel.LoadCalibrationGroup(fileName);
        }

        public int SaveCalibrationGroup(string fileName)
        {
            return viewModel.SaveCalibrationGroup(fileName);
        }

        public int LoadDictionary(int dictionaryNo, string fileName)
        {
            return viewModel.LoadDictionary(dictionaryNo, fileName);
        }

        public int SaveDictionary(int dictionaryNo, string fileName)
        {
            return viewModel.SaveDictionary(dictionaryNo, fileName);
        }

        public int LoadDictionaryGroup(string fileName)
        {
            return viewModel.LoadDictionaryGroup(fileName);
        }

        public int SaveDictionaryGroup(string fileName)
        {
            return viewModel.SaveDictionaryGroup(fileName);
        }

        public int LoadSystemData(string fileName)
        {
            return viewModel.LoadSystemData(fileName);
        }

        public int SaveSystemData(string fileName)
        {
            return viewModel.SaveSystemData(fileName);
        }

        public int LoadBackupData(string fileName)
        {
            return viewModel.LoadBackupData(fileName);
        }

        public int SaveBackupData(string fileName)
        {
            return viewModel.SaveBackupData(fileName);
        }

        public string SensorName()
        {
            // The out parameter is always assigned by the callee, so the name returned is the view
            // model's value, which may be null or empty.
            string name;
            viewModel.GetSensorName(out name);
            return name;
        }

        public int CalibrationNo()
        {
            return viewModel.CalibrationNo();
        }

        /// <summary>
        /// Keeps the sensor's settings in its backup memory.
        /// </summary>
        public int SaveData()
        {
            return viewModel.SaveData();
        }
    }
}
