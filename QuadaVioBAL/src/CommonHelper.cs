/*
 * Business-layer helper that pulls registration, appointment and count data from a DataRepository
 * and copies each record into a matching BAL view type, and that sends approval and enquiry email
 * over SMTP. Every instance method goes through the one repository object the instance creates.
 * The list methods log and rethrow any failure. Approval returns -1 after logging, the count
 * methods return null, and mail either swallows the error or returns false. SendApprovedMail looks
 * up the address through the repository and hands the finished body to the static SendEnquiryMail,
 * which builds its own SMTP client on each call.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using QuadaVio.DAL;

namespace QuadaVio.BAL
{
    public class CommonHelper
    {
        /// <summary>
        /// Static, so one logger serves all instances as well as the static SendEnquiryMail; it is
        /// named by the bare class name, without the namespace.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(CommonHelper).Name);
        /// <summary>
        /// Created with each CommonHelper, so every instance talks to its own DataRepository;
        /// nothing in this class shares or closes it.
        /// </summary>
        DataRepository dataRepoObj = new DataRepository();

        /// <summary>
        /// Maps the repository's pending doctor rows into BAL_DoctorRegInfo, one output per input
        /// in the same order, adding up to three document paths; RegisterDate is not copied, so it
        /// stays null in this list.
        /// </summary>
        public List<BAL_DoctorRegInfo> Doctor_GetPendingRegistrations()
        {
            List<BAL_DoctorRegInfo> pendingRegs = new List<BAL_DoctorRegInfo>();
            // Any failure from the repository or during mapping is logged and passed on, so the
            // caller never gets a partial list.
            try
            {
                List<DAL_DoctorRegInfo> dbCollection = dataRepoObj.Doctor_GetPendingRegistrations();
                foreach (DAL_DoctorRegInfo dbRec in dbCollection)
                {
                    BAL_DoctorRegInfo doctorRec = new BAL_DoctorRegInfo();
                    doctorRec.DoctorId = dbRec.DoctorId;
                    doctorRec.Name = dbRec.Name;
                    doctorRec.Gender = dbRec.Gender;
                    doctorRec.DOB = dbRec.DOB;
                    doctorRec.Address = dbRec.Address;
                    doctorRec.Location = dbRec.Location;
                    doctorRec.Country = dbRec.Country;
                    doctorRec.Experience = dbRec.Experience;
                    doctorRec.Fecility = dbRec.Fecility;
                    doctorRec.Speciality = dbRec.Speciality;
                    doctorRec.MCDNNo = dbRec.MCDNNo;
                    doctorRec.MobileNo = dbRec.MobileNo;
                    doctorRec.EmailId = dbRec.EmailId;

                    if (dbRec.FilePaths != null)
                    {
                        // i counts paths from 1: the first goes to FilePath1, the second to
                        // FilePath2 and every later one to FilePath3, so with four paths FilePath3
                        // ends up holding the fourth. Slots with no path stay null, and all three
                        // stay null when FilePaths is null.
                        int i = 1;
                        foreach (string szFile in dbRec.FilePaths)
                        {
                            if (i == 1) doctorRec.FilePath1 = szFile;
                            else if (i == 2) doctorRec.FilePath2 = szFile;
                            else doctorRec.FilePath3 = szFile;
                            i++;
                        }
                    }

                    pendingRegs.Add(doctorRec);
                }

            }
            catch (Exception ex)
            {
                logger.Error("Registration list failed", ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            return pendingRegs;
        }

        /// <summary>
        /// Returns the repository's result, or -1 when the call throws.
        /// </summary>
        public int Doctor_ApproveDoctorRegistration(long pDoctorId, string pApprovedBy)
        {
            int id = 0;
            try
            {
                id = dataRepoObj.Doctor_ApproveDoctorRegistration(pDoctorId, pApprovedBy);

            }
            catch (Exception ex)
            {
                logger.Error("Doctor approval failed", ex);
                id = -1;
            }
            return id;
        }

        /// <summary>
        /// Same map-or-rethrow pattern as the doctor lists; nothing here checks or adjusts the
        /// range, so a FromDate after ToDate is passed on as it is.
        /// </summary>
        public List<BAL_PatientRegInfo> Patient_GetRegistrationReport(DateTime FromDate, DateTime ToDate)
        {
            List<BAL_PatientRegInfo> patientRegs = new List<BAL_PatientRegInfo>();
            try
            {
                List<DAL_PatientRegInfo> dbCollection = dataRepoObj.Patient_GetRegistrationReport(FromDate, ToDate);
                foreach (DAL_PatientRegInfo dbRec in dbCollection)
                {
                    BAL_PatientRegInfo patientRec = new BAL_PatientRegInfo();
                    patientRec.PatientId = dbRec.PatientId;
                    patientRec.Name = dbRec.Name;
                    patientRec.Gender = dbRec.Gender;
                    // DOB is turned into text with ToString here, whereas the doctor and herbal
                    // mappings assign it directly.
                    patientRec.DOB = dbRec.DOB.ToString();
                    patientRec.Address = dbRec.Address;
                    patientRec.Location = dbRec.Location;
                    patientRec.Country = dbRec.Country;
                    patientRec.MobileNo = dbRec.MobileNo;
                    patientRec.EmailId = dbRec.EmailId;
                    patientRec.BloodGroup = dbRec.BloodGroup;
                    patientRec.Height = dbRec.Height;
                    patientRec.Weight = dbRec.Weight;
                    patientRec.HIVStatus = dbRec.HIVStatus;
                    patientRec.RegisterDate = dbRec.RegisterDate;
                    patientRegs.Add(patientRec);
                }

            }
            catch (Exception ex)
            {
                logger.Error("Registration list failed", ex);
                throw;
            }
            return patientRegs;
        }

        /// <summary>
        /// Unlike the pending list, this copies RegisterDate and leaves all three FilePath
        /// properties null.
        /// </summary>
        public List<BAL_DoctorRegInfo> Doctor_GetRegistrationReport(DateTime FromDate, DateTime ToDate)
        {
            List<BAL_DoctorRegInfo> doctorRegs = new List<BAL_DoctorRegInfo>();
            try
            {
                List<DAL_DoctorRegInfo> dbCollection = dataRepoObj.Doctor_GetRegistrationReport(FromDate, ToDate);
                foreach (DAL_DoctorRegInfo dbRec in dbCollection)
                {
                    BAL_DoctorRegInfo doctorRec = new BAL_DoctorRegInfo();
                    doctorRec.DoctorId = dbRec.DoctorId;
                    doctorRec.Name = dbRec.Name;
                    doctorRec.Gender = dbRec.Gender;
                    doctorRec.DOB = dbRec.DOB;
                    doctorRec.Address = dbRec.Address;
                    doctorRec.Location = dbRec.Location;
                    doctorRec.Country = dbRec.Country;
                    doctorRec.Experience = dbRec.Experience;
                    doctorRec.Fecility = dbRec.Fecility;
                    doctorRec.Speciality = dbRec.Speciality;
                    doctorRec.MCDNNo = dbRec.MCDNNo;
                    doctorRec.MobileNo = dbRec.MobileNo;
                    doctorRec.EmailId = dbRec.EmailId;
                    doctorRec.RegisterDate = dbRec.RegisterDate;
                    doctorRegs.Add(doctorRec);
                }

            }
            catch (Exception ex)
            {
                logger.Error("Registration list failed", ex);
                throw;
            }
            return doctorRegs;
        }

        /// <summary>
        /// Herbal rows carry ProfId and AssociationNo in place of the doctor-only fields; a
        /// repository failure is logged and rethrown like the other reports.
        /// </summary>
        public List<BAL_HerbalRegInfo> Herbal_GetRegistrationReport(DateTime FromDate, DateTime ToDate)
        {
            List<BAL_HerbalRegInfo> herbalRegs = new List<BAL_HerbalRegInfo>();
            try
            {
                List<DAL_HerbalRegInfo> dbCollection = dataRepoObj.Herbal_GetRegistrationReport(FromDate, ToDate);
                foreach (DAL_HerbalRegInfo dbRec in dbCollection)
                {
                    BAL_HerbalRegInfo herbalRec = new BAL_HerbalRegInfo();
                    herbalRec.ProfId = dbRec.ProfId;
                    herbalRec.Name = dbRec.Name;
                    herbalRec.Gender = dbRec.Gender;
                    herbalRec.DOB = dbRec.DOB;
                    herbalRec.Address = dbRec.Address;
                    herbalRec.Location = dbRec.Location;
                    herbalRec.Country = dbRec.Country;
                    herbalRec.MobileNo = dbRec.MobileNo;
                    herbalRec.EmailId = dbRec.EmailId;
                    herbalRec.AssociationNo = dbRec.AssociationNo;
                    herbalRec.RegisterDate = dbRec.RegisterDate;
                    herbalRegs.Add(herbalRec);
                }

            }
            catch (Exception ex)
            {
                logger.Error("Registration list failed", ex);
                throw;
            }
            return herbalRegs;
        }

        /// <summary>
        /// pStatus goes to the repository untouched along with the range; this method applies no
        /// filter of its own and maps every row it gets back.
        /// </summary>
        public List<BAL_AppointmentInfo> GetAppointmentSummary(DateTime FromDate, DateTime ToDate, string pStatus)
        {
            List<BAL_AppointmentInfo> appointments = new List<BAL_AppointmentInfo>();
            try
            {
                List<DAL_AppointmentInfo> dbRecords = dataRepoObj.GetAppointmentSummary(FromDate, ToDate, pStatus);
                foreach (DAL_AppointmentInfo dbRec in dbRecords)
                {
                    BAL_AppointmentInfo appointRec = new BAL_AppointmentInfo();
                    appointRec.AppointId = dbRec.AppointId;
                    // Names are joined with one space; string concatenation treats a null part as
                    // empty, so a missing last name leaves a trailing space rather than throwing.
                    appointRec.PatientName = dbRec.PatientFirstName + " " + dbRec.PatientLastName;
                    appointRec.PatientLocation = dbRec.PatientLocation;
                    appointRec.DoctorName = dbRec.DoctorFirstName + " " + dbRec.DoctorLastName;
                    appointRec.DoctorLocation = dbRec.DoctorLocation;
                    appointRec.Speciality = dbRec.Speciality;
                    // Dates become text in a fixed, sortable 24-hour form, so a 2:05 pm schedule
                    // ends in 14:05:00 and string order matches time order.
                    appointRec.ScheduleDate = dbRec.ScheduleDate.ToString("yyyy-MM-dd HH:mm:ss");
                    appointRec.ScheduleStatus = dbRec.ScheduleStatus;
                    appointRec.RequestDate = dbRec.RequestDate.ToString("yyyy-MM-dd HH:mm:ss");
                    appointments.Add(appointRec);
                }
            }
            catch (Exception ex)
            {
                logger.Error("Appointment summary failed", ex);
                throw;
            }
            return appointments;
        }

        /// <summary>
        /// If the repository throws, null is returned, so no count is shown as real.
        /// </summary>
        public BAL_TodayStatCounts GetTotalStatCount()
        {
            BAL_TodayStatCounts todayStats = new BAL_TodayStatCounts();
            try
            {
                // A null record from the repository throws NullReferenceException on the next
                // line, which the catch turns into a null result like any other failure.
                DAL_TodayStatCounts dbRecord = dataRepoObj.GetTotalStatCount();
                todayStats.PatientsCount = dbRecord.PatientsCount;
                todayStats.DoctorsCount = dbRecord.DoctorsCount;
                todayStats.HerbalsCount = dbRecord.HerbalsCount;
                todayStats.AppointsCount = dbRecord.AppointsCount;
            }
            catch (Exception ex)
            {
                logger.Error("Total counts failed", ex);
                todayStats = null;
            }
            return todayStats;
        }

        /// <summary>
        /// Makes three repository calls over today, the week and the month windows. If any of them
        /// throws, null is returned, so no window is shown half filled.
        /// </summary>
        public BAL_SummaryStatCounts GetSummaryStatCount()
        {
            BAL_SummaryStatCounts summaryStats = new BAL_SummaryStatCounts();
            try
            {
                string szEndDate, szFromDate;
                DAL_TodayStatCounts dbRecord;

                // Each window ends at 23:59:59 today and starts at midnight on its first day: the
                // dates are formatted to drop the time, the fixed times are appended, and the
                // result is parsed back.
                szEndDate = DateTime.Now.ToString("yyyy-MM-dd");
                szFromDate = DateTime.Now.ToString("yyyy-MM-dd");
                dbRecord = dataRepoObj.GetSummaryStatCount(Convert.ToDateTime(szFromDate + " 00:00:00"), Convert.ToDateTime(szEndDate + " 23:59:59"));
                summaryStats.TodayPatientsCount = dbRecord.PatientsCount;
                summaryStats.TodayDoctorsCount = dbRecord.DoctorsCount;
                summaryStats.TodayHerbalsCount = dbRecord.HerbalsCount;
                summaryStats.TodayAppointsCount = dbRecord.AppointsCount;

                // The week window starts seven days back, so with today as day D it covers D-7
                // through D, which is eight calendar days; the month window below, from D-30,
                // likewise covers 31 days.
                szFromDate = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd");
                dbRecord = dataRepoObj.GetSummaryStatCount(Convert.ToDateTime(szFromDate + " 00:00:00"), Convert.ToDateTime(szEndDate + " 23:59:59"));
                summaryStats.WeekPatientsCount = dbRecord.PatientsCount;
                summaryStats.WeekDoctorsCount = dbRecord.DoctorsCount;
                summaryStats.WeekHerbalsCount = dbRecord.HerbalsCount;
                summaryStats.WeekAppointsCount = dbRecord.AppointsCount;

                szFromDate = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd");
                dbRecord = dataRepoObj.GetSummaryStatCount(Convert.ToDateTime(szFromDate + " 00:00:00"), Convert.ToDateTime(szEndDate + " 23:59:59"));
                summaryStats.MonthPatientsCount = dbRecord.PatientsCount;
                summaryStats.MonthDoctorsCount = dbRecord.DoctorsCount;
                summaryStats.MonthHerbalsCount = dbRecord.HerbalsCount;
                summaryStats.MonthAppointsCount = dbRecord.AppointsCount;
            }
            catch (Exception ex)
            {
                logger.Error("Summary counts failed", ex);
                summaryStats = null;
            }
            return summaryStats;
        }

        /// <summary>
        /// Looks up the doctor's address and mails an approval notice. Every failure, including a
        /// failed lookup, is logged with no signal to the caller.
        /// </summary>
        public void SendApprovedMail(long doctorId)
        {
            try
            {
                // emailTo serves as both the recipient and the greeting; a null or malformed value
                // makes the MailMessage constructor below throw, and the catch logs it.
                string emailTo = dataRepoObj.GetEmailId(doctorId);

                using (MailMessage mail = new MailMessage("devteam@mailhost.example", emailTo))
                {
                    string subject = "Ralvorio - Account Approved";
                    string szUrl = "http://www.portal.example/Login.aspx";
                    string body = "Hello " + emailTo + ",";
                    body += "<br /><br />Thank you for registering on Ralvorio platform. You account was approved successfully by Administrator.";
                    // Both links point to the same login URL; the markup only renders because
                    // SendEnquiryMail sends the body as HTML.
                    body += "<br /><br />You can <a href='" + szUrl + "'>Login</a> to the account and avail the features. You can also copy the following link to the browser. <br /><br /><a href='" + szUrl + "'>" + szUrl + "</a>";
                    body += "<br /><br />Ralvorio Team.";

                    // The bool result is ignored; SendEnquiryMail logs a failed send.
                    SendEnquiryMail(emailTo, subject, body);
                }

            }
            catch (Exception ex)
            {
                logger.Error("Approval mail failed", ex);
            }
        }

        /// <summary>
        /// Sends one message over SMTP on port 587 with TLS. Returns true on success, or false on
        /// any exception, including an invalid address or an SMTP failure, which is logged.
        /// </summary>
        public static bool SendEnquiryMail(string szEmail, string szSubject, string szMessage)
        {
            try
            {
                // The addresses are parsed here, before the using blocks, so a bad szEmail throws
                // before any client exists and goes straight to the catch.
                MailMessage mailMSGObj = new MailMessage(new MailAddress("support@mailhost.example"), new MailAddress(szEmail));
                mailMSGObj.Subject = szSubject;
                mailMSGObj.IsBodyHtml = false;
                mailMSGObj.Body = szMessage;

                // A new client is created and configured on every call; both it and the message
                // are disposed when the send ends.
                using (SmtpClient smtpClientObj = new SmtpClient())
                using (mailMSGObj)
                {
                    // The host comes from the SmtpHost setting of the application config.
                    smtpClientObj.Host = ConfigurationManager.AppSettings["SmtpHost"];
                    smtpClientObj.UseDefaultCredentials = false;
                    smtpClientObj.Credentials = new NetworkCredential("support@mailhost.example", "<SMTP_PASSWORD>");
                    smtpClientObj.Port = 587;
                    smtpClientObj.EnableSsl = true;
                    smtpClientObj.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // This overrides the false set above, so every message goes out as HTML, which
                    // the br and link markup from SendApprovedMail depends on.
                    mailMSGObj.IsBodyHtml = true;
                    // Send blocks until the server accepts the message or throws; only a normal
                    // return reaches the true result.
                    smtpClientObj.Send(mailMSGObj);
                }
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("Mail failed", ex);
                return false;
            }
        }
    }
}
