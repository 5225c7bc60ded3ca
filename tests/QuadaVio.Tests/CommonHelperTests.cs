/*
 * Checks CommonHelper against the live database. Each test inserts rows through DbTest, calls one
 * helper method, and asserts only on rows it added, picked out by id or by the per-test Mark, or
 * on counts taken before and after its inserts, since other rows share the tables. xUnit makes a
 * new instance per test and disposes it afterwards, which deletes that test's rows. The last test
 * runs every helper method in a second AppDomain whose configuration points at a closed port, and
 * checks how each one reports the failure.
 */
using System;
using System.IO;
using System.Linq;
using QuadaVio.BAL;
using Xunit;

namespace QuadaVio.Tests
{
    public class CommonHelperTests : DbTest
    {
        private readonly CommonHelper helper = new CommonHelper();
        private readonly DateTime now = DateTime.Now;

        [Fact]
        public void PendingRegistrationsCarryTheSpecialityAndFillThreeFileSlots()
        {
            var speciality = Speciality();
            // No Files call, so this doctor has no tblUsers row and therefore no file paths at
            // all.
            var noUser = Doctor(now, speciality);
            var one = Doctor(now, speciality);
            var two = Doctor(now, speciality);
            var four = Doctor(now, speciality);
            var approved = Doctor(now, speciality, approved: true);
            Files(one, 1);
            Files(two, 2);
            Files(four, 4);

            // ToDictionary throws if a DoctorId comes back twice, so this also asserts one row per
            // doctor.
            var pending = helper.Doctor_GetPendingRegistrations().ToDictionary(d => d.DoctorId);

            Assert.False(pending.ContainsKey(approved));
            Assert.Equal("Spec" + Mark, pending[noUser].Speciality);
            Assert.Equal("Doc" + Mark + " Ade", pending[noUser].Name);
            Assert.Equal("2 Oak, Rd", pending[noUser].Address);
            Assert.Null(pending[noUser].FilePath1);
            Assert.Equal(new[] { "/docs/" + Mark + "-1.pdf", null, null }, Slots(pending[one]));
            Assert.Equal(new[] { "/docs/" + Mark + "-1.pdf", "/docs/" + Mark + "-2.pdf", null }, Slots(pending[two]));
            // With four uploads the expected slots are files 1, 2 and 4, so here the third slot
            // takes the fourth path, not the third.
            Assert.Equal(new[] { "/docs/" + Mark + "-1.pdf", "/docs/" + Mark + "-2.pdf", "/docs/" + Mark + "-4.pdf" }, Slots(pending[four]));
        }

        private static string[] Slots(BAL_DoctorRegInfo d)
        {
            return new[] { d.FilePath1, d.FilePath2, d.FilePath3 };
        }

        [Fact]
        public void ApprovalMarksTheDoctorApprovedAndAnUnknownIdGivesZero()
        {
            var doctor = Doctor(now, Speciality());

            // Returns the number of rows the update changed: 1 for the new doctor, and 0 below for
            // id -1, which no row has.
            Assert.Equal(1, helper.Doctor_ApproveDoctorRegistration(doctor, "Admin"));
            // Compares against a boxed bool, so it passes only when the driver returns
            // ApprovedState as Boolean; a numeric 1 would not equal true.
            Assert.Equal(true, Scalar("SELECT ApprovedState FROM tblDoctors WHERE DoctorId = @p0", doctor));
            Assert.Equal("Admin", Scalar("SELECT ApprovedBy FROM tblDoctors WHERE DoctorId = @p0", doctor));
            Assert.Equal(0, helper.Doctor_ApproveDoctorRegistration(-1, "Admin"));
        }

        [Fact]
        public void PatientReportKeepsActiveRowsWithinBothEndsOfTheRange()
        {
            // Worked range: at 14:00 on day 10, from is day 7 00:00:00 and to is day 9 23:59:59,
            // both whole seconds. Rows one second outside either end therefore show that both
            // bounds are inclusive.
            DateTime from = now.Date.AddDays(-3), to = now.Date.AddSeconds(-1);
            var atStart = Patient(from);
            var atEnd = Patient(to);
            var inactive = Patient(from.AddHours(1), status: false);
            var before = Patient(from.AddSeconds(-1));
            var after = Patient(to.AddSeconds(1));

            var ids = helper.Patient_GetRegistrationReport(from, to).Select(p => p.PatientId).ToList();

            Assert.Contains(atStart, ids);
            Assert.Contains(atEnd, ids);
            Assert.DoesNotContain(inactive, ids);
            Assert.DoesNotContain(before, ids);
            Assert.DoesNotContain(after, ids);
        }

        [Fact]
        public void DoctorReportKeepsOnlyActiveApprovedDoctorsWithinTheRange()
        {
            DateTime from = now.Date.AddDays(-3), to = now.Date.AddSeconds(-1);
            var speciality = Speciality();
            var atStart = Doctor(from, speciality, approved: true);
            var atEnd = Doctor(to, speciality, approved: true);
            var pending = Doctor(from.AddHours(1), speciality);
            var inactive = Doctor(from.AddHours(1), speciality, status: false, approved: true);
            var after = Doctor(to.AddSeconds(1), speciality, approved: true);

            var report = helper.Doctor_GetRegistrationReport(from, to);
            var ids = report.Select(d => d.DoctorId).ToList();

            Assert.Contains(atStart, ids);
            Assert.Contains(atEnd, ids);
            Assert.DoesNotContain(pending, ids);
            Assert.DoesNotContain(inactive, ids);
            Assert.DoesNotContain(after, ids);
            Assert.Equal("Spec" + Mark, report.Single(d => d.DoctorId == atStart).Speciality);
        }

        [Fact]
        public void HerbalReportKeepsActiveProfessionalsWithinTheRange()
        {
            DateTime from = now.Date.AddDays(-3), to = now.Date.AddSeconds(-1);
            var inside = Herbal(from);
            var inactive = Herbal(from, status: false);
            var before = Herbal(from.AddSeconds(-1));

            var report = helper.Herbal_GetRegistrationReport(from, to);
            var ids = report.Select(h => h.ProfId).ToList();

            Assert.Contains(inside, ids);
            Assert.DoesNotContain(inactive, ids);
            Assert.DoesNotContain(before, ids);
            Assert.Equal("AS9", report.Single(h => h.ProfId == inside).AssociationNo);
        }

        [Fact]
        public void TotalsCountActiveRowsAndEveryAppointment()
        {
            // Totals are read before and after the inserts and compared as differences, because
            // other rows in the database also count.
            var start = helper.GetTotalStatCount();
            var speciality = Speciality();
            var patient = Patient(now);
            Patient(now, status: false);
            // This doctor is active but not approved, yet it is expected to add one to
            // DoctorsCount, so this total ignores ApprovedState.
            var doctor = Doctor(now, speciality);
            Doctor(now, speciality, status: false);
            Herbal(now);
            Herbal(now, status: false);
            // Status 4 and created two years ago, and still expected to count: the appointment
            // total filters on neither status nor date.
            Appointment(patient, doctor, speciality, 4, now.AddYears(-2));

            var end = helper.GetTotalStatCount();

            Assert.Equal(start.PatientsCount + 1, end.PatientsCount);
            Assert.Equal(start.DoctorsCount + 1, end.DoctorsCount);
            Assert.Equal(start.HerbalsCount + 1, end.HerbalsCount);
            Assert.Equal(start.AppointsCount + 1, end.AppointsCount);
        }

        [Fact]
        public void DayWeekAndMonthWindowsCountRowsCreatedInThem()
        {
            var start = helper.GetSummaryStatCount();
            var speciality = Speciality();
            var patient = Patient(now.Date);
            // The expected deltas fix the window bounds. A row created at midnight 7 days back is
            // in the week window, one 30 days back is in the month window, and one 31 days back is
            // in neither; today's row counts in all three.
            Patient(now.Date.AddDays(-7));
            Patient(now.Date.AddDays(-30));
            Patient(now.Date.AddDays(-31));
            // Created 7 days back and not approved, yet counted in week and month, so the window
            // counts ignore ApprovedState.
            var doctor = Doctor(now.Date.AddDays(-7), speciality, approved: false);
            Herbal(now.Date.AddDays(-30));
            Appointment(patient, doctor, speciality, 1, now.Date);

            var end = helper.GetSummaryStatCount();

            Assert.Equal(new[] { 1, 2, 3 }, new[] { end.TodayPatientsCount - start.TodayPatientsCount, end.WeekPatientsCount - start.WeekPatientsCount, end.MonthPatientsCount - start.MonthPatientsCount });
            Assert.Equal(new[] { 0, 1, 1 }, new[] { end.TodayDoctorsCount - start.TodayDoctorsCount, end.WeekDoctorsCount - start.WeekDoctorsCount, end.MonthDoctorsCount - start.MonthDoctorsCount });
            Assert.Equal(new[] { 0, 0, 1 }, new[] { end.TodayHerbalsCount - start.TodayHerbalsCount, end.WeekHerbalsCount - start.WeekHerbalsCount, end.MonthHerbalsCount - start.MonthHerbalsCount });
            Assert.Equal(new[] { 1, 1, 1 }, new[] { end.TodayAppointsCount - start.TodayAppointsCount, end.WeekAppointsCount - start.WeekAppointsCount, end.MonthAppointsCount - start.MonthAppointsCount });
        }

        [Fact]
        public void AppointmentSummaryFiltersByStatusNameOrTakesAll()
        {
            var speciality = Speciality();
            var patient = Patient(now);
            var doctor = Doctor(now, speciality);
            var pending = Appointment(patient, doctor, speciality, 1, now.AddHours(-1));
            var cancelled = Appointment(patient, doctor, speciality, 4, now.AddHours(-1));
            var old = Appointment(patient, doctor, speciality, 1, now.AddDays(-10));
            // The range runs from yesterday 00:00 to tomorrow 00:00. At 14:00 on day 10, pending
            // was created at 13:00 on day 10, inside the range, but is scheduled for 13:00 on day
            // 12, outside it. The expected rows therefore hold only if the range applies to
            // CreatedDate; old, created on day 0, falls out either way.
            DateTime from = now.Date.AddDays(-1), to = now.Date.AddDays(1);

            // Pending filters on the status name, while All skips the status filter and keeps the
            // status 4 row too.
            var onlyPending = helper.GetAppointmentSummary(from, to, "Pending");
            var all = helper.GetAppointmentSummary(from, to, "All").Select(a => a.AppointId).ToList();

            var row = onlyPending.Single(a => a.AppointId == pending);
            Assert.DoesNotContain(onlyPending, a => a.AppointId == cancelled || a.AppointId == old);
            Assert.Equal("Pat" + Mark + " Lee", row.PatientName);
            Assert.Equal("Doc" + Mark + " Ade", row.DoctorName);
            Assert.Equal("Kumasi", row.DoctorLocation);
            Assert.Equal("Spec" + Mark, row.Speciality);
            Assert.Equal("Pending", row.ScheduleStatus);
            // ScheduleDate is a string whose first 16 characters are the scheduled time as
            // yyyy-MM-dd HH:mm; the rest is not checked.
            Assert.Equal(now.AddHours(-1).AddDays(2).ToString("yyyy-MM-dd HH:mm"), row.ScheduleDate.Substring(0, 16));
            Assert.Contains(pending, all);
            Assert.Contains(cancelled, all);
            Assert.DoesNotContain(old, all);
        }

        [Fact]
        public void CommonHelperReportsAFailureWhenTheDatabaseCannotBeReached()
        {
            var setup = AppDomain.CurrentDomain.SetupInformation;
            // Mark makes the copy's file name unique. Replacing Port=3306 with Port=1 makes every
            // connection fail, but only if the configuration contains that exact text.
            var config = Path.Combine(Path.GetTempPath(), "quadavio-nodb-" + Mark + ".config");
            File.WriteAllText(config, File.ReadAllText(setup.ConfigurationFile).Replace("Port=3306", "Port=1"));
            // A new AppDomain is needed because ConfigurationManager reads the configuration once
            // per AppDomain, so the current domain would keep the working connection string.
            var domain = AppDomain.CreateDomain("nodb", null, new AppDomainSetup { ApplicationBase = setup.ApplicationBase, ConfigurationFile = config });
            try
            {
                // NoDatabaseProbe derives from MarshalByRefObject, so Run executes inside the new
                // domain and only its string result crosses back.
                var probe = (NoDatabaseProbe)domain.CreateInstanceAndUnwrap(typeof(NoDatabaseProbe).Assembly.FullName, typeof(NoDatabaseProbe).FullName);
                // Expected: the five list methods throw or return null, approval returns -1, and
                // both stat methods return null.
                Assert.Equal("failed failed failed failed failed -1 null null", probe.Run());
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }
    }

    public class NoDatabaseProbe : MarshalByRefObject
    {
        public string Run()
        {
            var helper = new CommonHelper();
            DateTime from = DateTime.MinValue, to = DateTime.MaxValue;
            return string.Join(" ", Call(() => helper.Doctor_GetPendingRegistrations()), Call(() => helper.Patient_GetRegistrationReport(from, to)),
                Call(() => helper.Doctor_GetRegistrationReport(from, to)), Call(() => helper.Herbal_GetRegistrationReport(from, to)),
                Call(() => helper.GetAppointmentSummary(from, to, "All")), helper.Doctor_ApproveDoctorRegistration(1, "Admin"),
                helper.GetTotalStatCount() ?? (object)"null", helper.GetSummaryStatCount() ?? (object)"null");
        }

        /// <summary>
        /// Turns an exception, or a null result whose ToString throws, into failed. The approval
        /// and stat calls in Run are not wrapped, so they must return rather than throw.
        /// </summary>
        private static string Call(Func<object> call)
        {
            try
            {
                return call().ToString();
            }
            catch (Exception)
            {
                return "failed";
            }
        }
    }
}
