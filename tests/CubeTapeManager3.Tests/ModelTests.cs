/*
 * Checks the rules that need no device: how a data format definition renders as text and as an
 * example, how one batch-file CSV line becomes a MeasureRecord, that settings saved untouched keep
 * their defaults, how a CubeTapeSetting clamps, pads, falls back and preselects, and that a
 * malformed configuration file is refused. Settings.Default and the CubeTapeConfiguration
 * singleton are shared state, so the last test reloads the default configuration file for the
 * tests that follow.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using CubeTapeManager3.Properties;
using Xunit;

namespace CubeTapeManager3.Tests
{
    /// <summary>
    /// The rules under the jobs that need no device: data format text, batch file lines, the
    /// user's settings and the configuration file.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void FormatTextShowsFieldsSeparatorsAndCustomText()
        {
            // The Width after Field.End shows up in neither expected string, so rendering stops at
            // End; the characters between SeparatorCustom and SeparatorCustomEnd come out as
            // literal text.
            var dfd = new DataFormatDefinition(3, new List<Field> {
                Field.Barcode, Field.SeparatorCustom, (Field)'#', (Field)'-', Field.SeparatorCustomEnd,
                Field.Length, Field.SeparatorID2, Field.SeparatorID3, Field.End, Field.Width });

            // Names are followed by a space, the custom run is wrapped in doubled braces and ID
            // separators in single braces; the example form replaces names with sample values and
            // drops the braces and spaces.
            Assert.Equal("Barcode {{#-}}Length {ID2=} {ID3=} ", dfd.FormatToString());
            Assert.Equal("BC11111#-1170ID2=ID3=", dfd.FormatToExampleString());
        }

        [Fact]
        public void BatchFileLineParsesIntoARecord()
        {
            // Fields by position: number, yyyyMMddHHmmss stamp, operator, three barcodes (the
            // third empty), two 1170 values, height 560, pieces 3, weight text, trailing empty.
            var rec = new MeasureRecord("7,20240305090702,Op1,BC1,BC2,,1170,1170,560,3,12.35 kg,");
            Assert.Equal(7, rec.Number);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 7, 2), rec.TimeStamp);
            Assert.Equal(new[] { "BC1", "BC2", "" }, rec.Barcode);
            Assert.Equal(560, rec.Height);
            Assert.Equal(3, rec.Pieces);
            Assert.Equal("12.35 kg", rec.Weight);
            // With trailing commas trimmed, the CSV output has as many fields as the header.
            Assert.Equal(MeasureRecord.RecordHeader().Split(',').Length, rec.ToCSVString().TrimEnd(',').Split(',').Length);

            // A stamp that does not parse leaves the default DateTime instead of throwing.
            Assert.Equal(new DateTime(), new MeasureRecord("8,not a date,,,,,0,0,0,0,,").TimeStamp);
            // A line with too few fields throws rather than giving a partial record.
            Assert.Throws<IndexOutOfRangeException>(() => new MeasureRecord("9,20240305090702,Op1"));
        }

        [Fact]
        public void SettingsLeftAtTheirDefaultsAreSavedAsThem()
        {
            // Reset first, so values left by earlier tests do not count.
            Settings.Default.Reset();
            Settings.Default.DebugLogEnabled = false;   // as the diagnostics box's binding does
            Settings.Default.Save();
            Settings.Default.Reload();
            foreach (SettingsProperty p in Settings.Default.Properties)
            {
                // Values are compared as strings because DefaultValue holds text; this needs
                // DebugLogEnabled's default to be "False".
                Assert.Equal(p.DefaultValue, System.Convert.ToString(Settings.Default[p.Name]));
            }
        }

        [Fact]
        public void SettingsKeepToTheirFieldAndList()
        {
            var plain = new CubeTapeSetting(40, "Plain");   // INT8, no limits given
            plain.SetValue(300);
            // 300 does not fit, and the result is 255 rather than the wrapped 44, so the value is
            // clamped at the top of the range.
            Assert.Equal(255, plain.GetIntValue());

            CubeTapeSetting serial = CubeTapeConfiguration.GetCubeTapeConfiguration().GetSetting("SerialNum");
            serial.UpdateFromUIControl(new TextBox { Text = "CT99" });
            // The four-character text does not shorten the request.
            Assert.Equal(2 + serial.Length, serial.BuildWriteRequest().MessageLength);   // type, id, whole field

            CubeTapeSetting rtc = CubeTapeConfiguration.GetCubeTapeConfiguration().GetSetting("RTC");
            rtc.SetValue("yesterday noon");
            DateTime shown = DateTime.ParseExact(rtc.GetDisplayValue(), "dd MMM yy h:mm:ss tt", null);
            // Text that is not a date makes the clock show about the current time; the window
            // leaves slack for a slow run.
            Assert.InRange((DateTime.Now - shown).TotalSeconds, -5, 60);

            var oneChoice = new CubeTapeSetting(41, "OneChoice", "", CubeTapeSetting.Attribute.INT8, new[] { "Only:1" });
            var combo = new ComboBox();
            var list = new ListBox();
            oneChoice.ConfigureControl(combo, new ToolTip());
            oneChoice.ConfigureControl(list, new ToolTip());
            // With a single "Only:1" entry, both control kinds start with that entry selected
            // rather than with none.
            Assert.Equal(0, combo.SelectedIndex);
            Assert.Equal(0, list.SelectedIndex);
        }

        [Fact]
        public void UnreadableConfigurationFileIsRefused()
        {
            string fname = Path.GetTempFileName();
            File.WriteAllText(fname, "<Configuration>not a configuration");
            bool warned = false;
            // Registered before Load, because Load's warning box runs its own message loop, which
            // the timer needs.
            UI.When("Read Configuration File Failed", f => { warned = true; f.Close(); });

            CubeTapeConfiguration inUse = CubeTapeConfiguration.GetCubeTapeConfiguration();
            Assert.False(inUse.Load(fname));
            Assert.True(warned);
            // A failed load neither replaces nor clears the instance in use.
            Assert.Same(inUse, CubeTapeConfiguration.GetCubeTapeConfiguration());
            File.Delete(fname);
            // Reloading the default file restores the normal settings for later tests.
            Assert.True(CubeTapeConfiguration.GetCubeTapeConfiguration().Load(CubeTapeConfiguration.DefaultConfigFname));
        }
    }
}
