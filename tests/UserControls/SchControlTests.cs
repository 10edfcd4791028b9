/*
 * Saves schedules through one SchControl and reads them back through a second one over the same
 * temporary application folder, so only what reached disk is compared. Each control is given
 * SetUserDetails with the user and folder before ReadSchData or DisplayRestoreSchData loads, and
 * SaveScheduleData writes what the control shows. The last test checks the limit that the
 * DrawRoundedRectangle extension puts on corner size.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using IDComponent.Scheduler;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;
using Xunit;

namespace Tests.UserControls
{
    public class SchControlTests
    {
        [Fact]
        public void SavesTheScheduleItShowsAndReadsItBack()
        {
            // The path ends with a directory separator, and a fresh GUID keeps each test's
            // schedule files apart.
            string app = Path.Combine(Path.GetTempPath(), "schctrl_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(app);
            GlobalType.Scheduledval schedule = new GlobalType.Scheduledval
            {
                Nexttransfer = "03-06-2030 10:30:00",
                ScheduledForDay = "246",
                Mailto = "me@example.com",
                mailnoti = "3",
                CuttOffTime = ""
            };

            SchControl editor = new SchControl();
            editor.SetUserDetails("u", app, app);
            // The schedules are loaded from the still-empty folder before the record is shown and
            // saved.
            editor.ReadSchData(false, false);
            editor.Sch_ShowSelectedRecord(schedule);
            editor.SaveScheduleData();

            SchControl reader = new SchControl();
            reader.SetUserDetails("u", app, app);
            reader.ReadSchData(false, false);
            GlobalType.Scheduledval saved = reader.GetSchList().Single(s => s.username == "u");
            // Nexttransfer is stored as month-day-year with a 24-hour hour that may have one
            // digit; ParseExact throws if the saved text has any other form.
            DateTime next = DateTime.ParseExact(saved.Nexttransfer, "MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
            Assert.Equal("246", saved.ScheduledForDay);
            // The date itself is not compared; the test only requires one of three weekdays and
            // the original time of day.
            Assert.Contains(next.DayOfWeek, new[] { DayOfWeek.Monday, DayOfWeek.Wednesday, DayOfWeek.Friday });
            Assert.Equal(new TimeSpan(10, 30, 0), next.TimeOfDay);
            Assert.Equal("3", saved.mailnoti);
            Assert.Equal("me@example.com", saved.Mailto);
        }

        [Fact]
        public void AScheduleOpenedAndSavedAgainKeepsItsNextRunInTheStoredForm()
        {
            string app = Path.Combine(Path.GetTempPath(), "schctrl_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(app);
            // SchBackup writes the record straight to disk, giving DisplayRestoreSchData a stored
            // schedule to load for the user.
            new SchBackup(app, app).WriteSchData(new GlobalType.Scheduledval { BackupsetName = "Restore ItemSet", username = "u", Nexttransfer = "03-06-2030 10:30:00", ScheduledForDay = "246", mailnoti = "0", Mailto = "", CuttOffTime = "" }, "u");

            SchControl editor = new SchControl();
            editor.SetUserDetails("u", app, app);
            editor.DisplayRestoreSchData("u", app);
            editor.SaveScheduleData();

            SchControl reader = new SchControl();
            reader.SetUserDetails("u", app, app);
            reader.ReadSchData(false, false);
            // Opening and saving without edits must leave the stored text exactly as it was
            // written.
            Assert.Equal("03-06-2030 10:30:00", reader.GetSchList().Single(s => s.username == "u").Nexttransfer);
        }

        [Fact]
        public void AnImmediateScheduleIsSavedWithItsTimeInTheStoredForm()
        {
            string app = Path.Combine(Path.GetTempPath(), "schctrl_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(app);
            SchControl editor = new SchControl();
            editor.SetUserDetails("u", app, app);
            editor.ReadSchData(false, false);
            editor.Sch_ShowSelectedRecord(new GlobalType.Scheduledval { Nexttransfer = "03-06-2030 10:30:00", ScheduledForDay = "Immediate", mailnoti = "0", CuttOffTime = "" });
            editor.SaveScheduleData();

            SchControl reader = new SchControl();
            reader.SetUserDetails("u", app, app);
            reader.ReadSchData(false, false);
            GlobalType.Scheduledval saved = reader.GetSchList().Single(s => s.username == "u");
            Assert.Equal("Immediate", saved.ScheduledForDay);
            // ParseExact throws on any other form, so this line alone is the check on the
            // immediate schedule's time.
            DateTime.ParseExact(saved.Nexttransfer, "MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ARoundedRectangleRefusesACornerWhoseArcIsWiderThanItsShorterSide()
        {
            using (Bitmap bitmap = new Bitmap(40, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.Black))
            {
                // The rectangle is 30 by 10: a radius of 5 gives a corner arc 10 wide, which fits,
                // while 6 gives 12, wider than the 10-unit side, and must throw exactly Exception.
                graphics.DrawRoundedRectangle(pen, 0, 0, 30, 10, new CornerRadius { All = 5 });
                Assert.Throws<Exception>(() => graphics.DrawRoundedRectangle(pen, 0, 0, 30, 10, new CornerRadius { All = 6 }));
            }
        }
    }
}
