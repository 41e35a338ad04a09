/*
 * Drives SensorViewModel, SensorModel and DiskLogger through measurement display, struct reading,
 * arc drawing, binding-list creation, scene file paths, data logging and logged image parsing.
 * Private methods are reached by reflection, so a test can feed a crafted frame or record list
 * straight into them. Measurements go through Device.Connected and ReMeasure and are checked
 * through Device.Eventually.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Omron.FQDotNet;
using Xunit;

namespace Tests
{
    public class SensorViewModelTests
    {
        [Fact]
        public void DisplayDataOfAMeasurementGivesJudgeAndImage()
        {
            SensorViewModel viewModel = new SensorViewModel { PictureboxSize = new Size(320, 240) };
            DISP_DATA frame = default(DISP_DATA);
            // The handler is attached before connecting and keeps only frames whose measure window
            // is marked updated, so frame holds the last displayed measurement.
            viewModel.model.DispDataReceived += (sender, data) => frame = data.MeasureWindowInfo.update == 1 ? data : frame;
            Device.Connected(viewModel);
            Assert.Equal(0, viewModel.ReMeasure(Device.Image(30)));
            Assert.True(Device.Eventually(() => viewModel.Judge == (int)TYPE_JUDGE.JUDGE_NG && viewModel.DisplayImage != null && frame.Image != null));
            // The displayed image is scaled to the 320 pixel width set for the picture box.
            Assert.Equal(320, viewModel.DisplayImage.Width);
            Assert.Equal(TYPE_JUDGE.JUDGE_NG, viewModel.UnitJudge[1]);

            // A frame a few bytes short of the image size is not drawn.
            frame.Image = frame.Image.Take(frame.Image.Length - 4).ToArray();
            // The private callback is called directly with a null sender and the shortened frame,
            // just as a received frame would reach it.
            typeof(SensorViewModel).GetMethod("DispDataReceivedCallback", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel, new object[] { null, frame });
            Assert.Null(viewModel.DisplayImage);
        }

        [Fact]
        public void ShortDataIsNotReadAsAStruct()
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(new byte[2])))
            {
                // Two bytes are too few for MEASURE_BASE, so the read ends in EndOfStreamException
                // instead of a partly filled struct.
                Assert.Throws<EndOfStreamException>(() => MarshalUtils.StructFromBinaryReader<MEASURE_BASE>(reader));
            }
        }

        [Fact]
        public void ArcCoversOnlyTheAnglesFromStartToEnd()
        {
            using (MemoryStream data = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(data))
            using (Bitmap bitmap = new Bitmap(100, 100))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                foreach (double value in new double[] { 50, 50, 40, 4, 90, 180 })
                {
                    writer.Write(value);
                }
                // The stream is rewound so GRAPH_ARC reads the six doubles from the start.
                data.Position = 0;
                new GRAPH_ARC(new BinaryReader(data)).Draw(g, Brushes.Red, 0, 0, 1);
                // (22,78) lies about 39.6 from (50,50), below and to the left, and must be
                // painted; its mirror (22,22) above must keep ARGB 0, the value of an untouched
                // pixel of a new Bitmap.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(22, 78).ToArgb());
                Assert.Equal(0, bitmap.GetPixel(22, 22).ToArgb());
            }
        }

        [Fact]
        public void AddNewTakesTheObjectTheHandlerGives()
        {
            object given = new object();
            SafeBindingList<object> list = new SafeBindingList<object>();
            list.AddingNew += (sender, e) => e.NewObject = given;
            // AddNew returns the very object the AddingNew handler supplied.
            Assert.Same(given, list.AddNew());
        }

        [Fact]
        public void SceneFileNamedByTheSensorStaysInTheSceneFolder()
        {
            SensorViewModel viewModel = Device.Connected(new SensorViewModel());
            // The second slot receives the out argument, and the name climbs two folders up.
            object[] args = { @"..\..\Scene.scn", null };
            typeof(SensorViewModel).GetMethod("CreateDataDirPath", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel, args);
            // The parent segments are not followed: the result still ends in the SCN folder.
            Assert.EndsWith(@"\SCN\Scene.scn", (string)args[1]);
        }

        [Fact]
        public void DataLoggingWritesTheSeparatorsChosen()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SensorViewModel viewModel = new SensorViewModel();
            // The assertions below expect these settings to give tab-separated fields, records
            // split by '\r' and a comma as decimal symbol.
            viewModel.model.FieldSeparator = 2;
            viewModel.model.RecordSeparator = 6;
            viewModel.model.DecimalSymbol = 1;
            viewModel.model.DataLoggingDirectory = folder;
            viewModel.model.DataLoggingPrefix = "run.csv";
            viewModel.model.DataloggingFileSave = true;
            Device.Connected(viewModel);
            Assert.Equal(0, viewModel.ReMeasure(Device.Image(200)));
            // More than two pieces after splitting on '\r' means the header and at least one data
            // record have been written.
            Assert.True(Device.Eventually(() => Directory.Exists(folder) && Directory.GetFiles(folder, "run.csv", SearchOption.AllDirectories).Any()
                && File.ReadAllText(Directory.GetFiles(folder, "run.csv", SearchOption.AllDirectories)[0]).Split('\r').Length > 2));
            string[] records = File.ReadAllText(Directory.GetFiles(folder, "run.csv", SearchOption.AllDirectories)[0]).Split('\r');
            Assert.Equal("Date\tTime\tMeasurement ID\tScene No.\tJudge\tI0.AR\tI0.AG\tI0.AB", records[0]);
            string[] fields = records[1].Split('\t');
            Assert.Equal(8, fields.Length);
            Assert.Equal("0", fields[4]);
            // The grey level 200 is written with four decimals after a comma.
            Assert.Equal("200,0000", fields[5]);

            // Two records of one notification are two lines.
            int header = Marshal.SizeOf(typeof(LoggingData).Assembly.GetType("Omron.FQDotNet.LoggingDataHeader"));
            // Zero-filled bytes as long as two headers make two records.
            IList<LoggingData> two = viewModel.model.DiskLogger.ConvertToAllLoggingData(new byte[2 * header]);
            object text = typeof(SensorModel).GetMethod("GetLoggingData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel.model, new object[] { two });
            // Three pieces after splitting on '\r' means two separators in the text.
            Assert.Equal(3, text.ToString().Split('\r').Length);
        }

        [Fact]
        public void LoggingImagesAreReadFromTheGivenRangeOnly()
        {
            int header = Marshal.SizeOf(typeof(DiskLogger).Assembly.GetType("Omron.FQDotNet.LoggingImageHeader"));
            DiskLogger logger = new SensorViewModel().model.DiskLogger;
            // The buffer holds two headers and one byte, but starting at offset 1 with a length of
            // one header yields exactly one image.
            Assert.Single(logger.ConvertToAllLoggingImage(new byte[2 * header + 1], 1, header, null));
        }
    }
}
