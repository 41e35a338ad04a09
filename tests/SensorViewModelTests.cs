using System;
using System.Drawing;
using System.IO;
using System.Linq;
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
            Device.Connected(viewModel);
            Assert.Equal(0, viewModel.ReMeasure(Device.Image(30)));
            Assert.True(Device.Eventually(() => viewModel.Judge == (int)TYPE_JUDGE.JUDGE_NG && viewModel.DisplayImage != null));
            Assert.Equal(320, viewModel.DisplayImage.Width);
            Assert.Equal(TYPE_JUDGE.JUDGE_NG, viewModel.UnitJudge[1]);
        }

        [Fact]
        public void DataLoggingWritesTheSeparatorsChosen()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SensorViewModel viewModel = new SensorViewModel();
            viewModel.model.FieldSeparator = 2;
            viewModel.model.RecordSeparator = 6;
            viewModel.model.DecimalSymbol = 1;
            viewModel.model.DataLoggingDirectory = folder;
            viewModel.model.DataloggingFileSave = true;
            Device.Connected(viewModel);
            Assert.Equal(0, viewModel.ReMeasure(Device.Image(200)));
            Assert.True(Device.Eventually(() => Directory.Exists(folder) && Directory.GetFiles(folder, "*.csv", SearchOption.AllDirectories).Any()
                && File.ReadAllText(Directory.GetFiles(folder, "*.csv", SearchOption.AllDirectories)[0]).Split('\r').Length > 2));
            string[] records = File.ReadAllText(Directory.GetFiles(folder, "*.csv", SearchOption.AllDirectories)[0]).Split('\r');
            Assert.Equal("Date\tTime\tMeasurement ID\tScene No.\tJudge\tI0.AR\tI0.AG\tI0.AB", records[0]);
            string[] fields = records[1].Split('\t');
            Assert.Equal(8, fields.Length);
            Assert.Equal("0", fields[4]);
            Assert.Equal("200,0000", fields[5]);
        }
    }
}
