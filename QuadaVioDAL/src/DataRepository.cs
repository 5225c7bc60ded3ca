/*
 * Turns rows from the doctor, patient, professional and appointment tables into flat report
 * objects and counts, and approves one doctor. Each method builds its result object first, opens a
 * context, and runs a LINQ query that is read in full with ToList or Count. It then loops over the
 * rows and runs further lookups by id on the same context to fill speciality, status, user and
 * upload fields. Names become "First Last" and addresses "Address1, Address2", and date ranges are
 * checked inclusively on CreatedDate. No state passes between calls apart from the static logger,
 * so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

using log4net;

namespace QuadaVio.DAL
{
    /// <summary>
    /// Read-only queries and one approval update over RalvorioDBEntities; every method opens its
    /// own context and passes any exception on to its caller.
    /// </summary>
    public class DataRepository
    {
        /// <summary>
        /// One logger for all instances, named by the short class name rather than the
        /// namespace-qualified one.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(DataRepository).Name);

        //To get the list of pending doctor registrations
        public List<DAL_DoctorRegInfo> Doctor_GetPendingRegistrations()
        {
            // Returned empty, never null, when nothing is pending.
            List<DAL_DoctorRegInfo> regDoctorsObjList = new List<DAL_DoctorRegInfo>();

            // Each method's catch uses a bare throw, which rethrows the same exception with its
            // original stack trace, so callers see database errors as raised.
            try
            {
                // Disposing the context at the end of the using closes its connection; the
                // per-doctor lookups below depend on it, so they must stay inside this block.
                using (var db = new RalvorioDBEntities())
                {
                    //Get the pending registrations
                    var doctorList = db.tblDoctors.Where(x => x.ApprovedState == false).ToList();

                    if (doctorList != null)
                    {
                        foreach (var doctorObj in doctorList)
                        {
                            DAL_DoctorRegInfo regDoctorObj = new DAL_DoctorRegInfo();

                            regDoctorObj.DoctorId = doctorObj.DoctorId;
                            // A single space joins the names, and a null part concatenates as
                            // empty: "Ann" and null give "Ann ".
                            regDoctorObj.Name = doctorObj.FirstName + " " + doctorObj.LastName;
                            regDoctorObj.Gender = doctorObj.Gender;
                            // Dates and experience are handed out as text through ToString, so
                            // their format is decided here rather than by the caller.
                            regDoctorObj.DOB = doctorObj.DOB.ToString();
                            // Address lines are joined with a comma, so "12 Main" and "Apt 4" become
                            // "12 Main, Apt 4"; an empty second line adds nothing.
                            regDoctorObj.Address = doctorObj.Address1 + (string.IsNullOrEmpty(doctorObj.Address2) ? "" : ", " + doctorObj.Address2);
                            regDoctorObj.Location = doctorObj.Location;
                            regDoctorObj.Experience = doctorObj.Experience.ToString();
                            regDoctorObj.Fecility = doctorObj.PrimaryHealthFacility;
                            // One extra query per doctor. If no speciality row matches, the
                            // speciality is left empty.
                            regDoctorObj.Speciality = db.tblSpecialities.Where(x => x.SpecialityId == doctorObj.SpecialityId).SingleOrDefault()?.SpecialityName;
                            regDoctorObj.MCDNNo = doctorObj.MCDNNo;
                            regDoctorObj.MobileNo = doctorObj.MobileNo;
                            regDoctorObj.EmailId = doctorObj.EmailID;

                            //Get the uploaded file list
                            var tblUserRec = db.tblUsers.Where(x => x.UserName == doctorObj.EmailID).SingleOrDefault();
                            if (tblUserRec != null)
                            {
                                // Collects the path of every upload that carries this user's id; a
                                // user with no uploads gets an empty list, not null.
                                regDoctorObj.FilePaths = db.tblFileUploads.Where(x => x.UploaderId == tblUserRec.UserId).Select(y => y.FilePath).ToList();
                            }

                            regDoctorsObjList.Add(regDoctorObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return regDoctorsObjList;
        }

        //To approve the doctor registration
        public int Doctor_ApproveDoctorRegistration(long pDoctorId, string pApprovedBy)
        {
            // 1 only when a doctor row was found and saved; 0 for an unknown id.
            int result = 0;

            try
            {
                using (var db = new RalvorioDBEntities())
                {
                    //Get the doctor rec
                    var doctorObj = db.tblDoctors.Where(x => x.DoctorId == pDoctorId).SingleOrDefault();

                    if (doctorObj != null)
                    {
                        doctorObj.ApprovedState = true;
                        doctorObj.ApprovedBy = pApprovedBy;
                        // Approval and modification record the same user. DateTime.Now is local
                        // server time and is read twice, so the two stamps can differ by a few
                        // ticks.
                        doctorObj.ApprovedDate = DateTime.Now;
                        doctorObj.ModifiedBy = pApprovedBy;
                        doctorObj.ModifiedDate = DateTime.Now;

                        // Marking the whole entry Modified makes SaveChanges write every mapped
                        // column of the row, not just the five set above.
                        db.Entry(doctorObj).State = EntityState.Modified;

                        // If saving fails, the exception leaves the method before result is set to
                        // 1.
                        db.SaveChanges();

                        result = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return result;
        }

        //To get the patient registration report
        public List<DAL_PatientRegInfo> Patient_GetRegistrationReport(DateTime FromDate, DateTime ToDate)
        {
            // Returned empty, never null, when no rows match.
            List<DAL_PatientRegInfo> patientObjList = new List<DAL_PatientRegInfo>();

            try
            {
                using (var db = new RalvorioDBEntities())
                {
                    //List of final registrations
                    var registeredPatientList = db.tblPatients.Where(x => x.Status == true && 
                        x.CreatedDate >= FromDate && x.CreatedDate <= ToDate).ToList();

                    if (registeredPatientList != null)
                    {
                        foreach (var patientObj in registeredPatientList)
                        {
                            DAL_PatientRegInfo regPatientObj = new DAL_PatientRegInfo();

                            regPatientObj.PatientId = patientObj.PatientId;
                            regPatientObj.Name = patientObj.FirstName + " " + patientObj.LastName;
                            regPatientObj.Gender = patientObj.Gender;
                            regPatientObj.DOB = patientObj.DOB.ToString();
                            regPatientObj.Address = patientObj.Address1 + (string.IsNullOrEmpty(patientObj.Address2) ? "" : ", " + patientObj.Address2);
                            regPatientObj.Location = patientObj.Location;
                            regPatientObj.MobileNo = patientObj.MobileNo;
                            regPatientObj.EmailId = patientObj.EmailId;
                            regPatientObj.BloodGroup = patientObj.BloodGroup;
                            regPatientObj.Height = patientObj.Height;
                            regPatientObj.Weight = patientObj.Weight;
                            regPatientObj.HIVStatus = patientObj.HIVStatus;
                            // RegisterDate is the creation timestamp turned into text.
                            regPatientObj.RegisterDate = patientObj.CreatedDate.ToString();

                            patientObjList.Add(regPatientObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return patientObjList;
        }

        //To get the doctor registration report
        public List<DAL_DoctorRegInfo> Doctor_GetRegistrationReport(DateTime FromDate, DateTime ToDate)
        {
            // Returned empty, never null, when no rows match.
            List<DAL_DoctorRegInfo> regDoctorsObjList = new List<DAL_DoctorRegInfo>();

            try
            {
                using (var db = new RalvorioDBEntities())
                {
                    //List of final registrations
                    var doctorList = db.tblDoctors.Where(x => x.Status == true && x.ApprovedState == true && 
                        x.CreatedDate >= FromDate && x.CreatedDate <= ToDate).ToList();

                    if (doctorList != null)
                    {
                        foreach (var doctorObj in doctorList)
                        {
                            DAL_DoctorRegInfo regDoctorObj = new DAL_DoctorRegInfo();

                            regDoctorObj.DoctorId = doctorObj.DoctorId;
                            regDoctorObj.Name = doctorObj.FirstName + " " + doctorObj.LastName;
                            regDoctorObj.Gender = doctorObj.Gender;
                            regDoctorObj.DOB = doctorObj.DOB.ToString();
                            regDoctorObj.Address = doctorObj.Address1 + (string.IsNullOrEmpty(doctorObj.Address2) ? "" : ", " + doctorObj.Address2);
                            regDoctorObj.Location = doctorObj.Location;
                            regDoctorObj.Experience = doctorObj.Experience.ToString();
                            regDoctorObj.Fecility = doctorObj.PrimaryHealthFacility;
                            // A missing speciality row leaves the speciality empty.
                            regDoctorObj.Speciality = db.tblSpecialities.Where(x => x.SpecialityId == doctorObj.SpecialityId).SingleOrDefault()?.SpecialityName;
                            regDoctorObj.MCDNNo = doctorObj.MCDNNo;
                            regDoctorObj.MobileNo = doctorObj.MobileNo;
                            regDoctorObj.EmailId = doctorObj.EmailID;
                            regDoctorObj.RegisterDate = doctorObj.CreatedDate.ToString();

                            regDoctorsObjList.Add(regDoctorObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return regDoctorsObjList;
        }

        //To get the herbal registration report
        public List<DAL_HerbalRegInfo> Herbal_GetRegistrationReport(DateTime FromDate, DateTime ToDate)
        {
            // Returned empty, never null, when no rows match.
            List<DAL_HerbalRegInfo> herbalObjList = new List<DAL_HerbalRegInfo>();

            try
            {
                using (var db = new RalvorioDBEntities())
                {
                    //Get the herbals
                    var professionalList = db.tblProfessionals.Where(x => x.Status == true &&
                        x.CreatedDate >= FromDate && x.CreatedDate <= ToDate).ToList();

                    if (professionalList != null)
                    {
                        foreach (var professionalObj in professionalList)
                        {
                            DAL_HerbalRegInfo regHerbalObj = new DAL_HerbalRegInfo();

                            regHerbalObj.ProfId = professionalObj.ProfId;
                            regHerbalObj.Name = professionalObj.FirstName + " " + professionalObj.LastName;
                            regHerbalObj.Gender = professionalObj.Gender;
                            regHerbalObj.DOB = professionalObj.DOB.ToString();
                            regHerbalObj.Address = professionalObj.Address1 + (string.IsNullOrEmpty(professionalObj.Address2) ? "" : ", " + professionalObj.Address2);
                            regHerbalObj.Location = professionalObj.Location;
                            regHerbalObj.Country = professionalObj.Country;
                            regHerbalObj.MobileNo = professionalObj.MobileNo;
                            regHerbalObj.EmailId = professionalObj.EmailId;
                            regHerbalObj.AssociationNo = professionalObj.AssociationNo;
                            regHerbalObj.RegisterDate = professionalObj.CreatedDate.ToString();

                            herbalObjList.Add(regHerbalObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return herbalObjList;
        }

        //To get the total stat count
        public DAL_TodayStatCounts GetTotalStatCount()
        {
            // Starts with all counts at zero; because the catch rethrows, a caller never receives
            // a partly filled object.
            DAL_TodayStatCounts statObj = new DAL_TodayStatCounts();
            
            try
            {
                using (var db = new RalvorioDBEntities())
                {
                    // Each Count runs as its own COUNT query on the server, four round trips in
                    // all, so the numbers are not taken from a single snapshot. Patients, doctors
                    // and professionals count only rows with Status true.
                    statObj.PatientsCount = db.tblPatients.Where(x => x.Status == true).Count();
                    statObj.DoctorsCount = db.tblDoctors.Where(x => x.Status == true).Count();
                    statObj.HerbalsCount = db.tblProfessionals.Where(x => x.Status == true).Count();
                    // Appointments are counted whatever their status.
                    statObj.AppointsCount = db.tblAppointments.Count();
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return statObj;
        }

        //To get the Summary Report count
        public DAL_TodayStatCounts GetSummaryStatCount(DateTime FromDate, DateTime ToDate)
        {
            DAL_TodayStatCounts statObj = new DAL_TodayStatCounts();

            try
            {
                using (var db = new RalvorioDBEntities())
                {
                    // Same filters as GetTotalStatCount plus the inclusive CreatedDate range.
                    // Doctors here are not filtered on ApprovedState, so DoctorsCount can exceed
                    // the number of rows Doctor_GetRegistrationReport returns for the same dates.
                    statObj.PatientsCount = db.tblPatients.Where(x => x.Status == true && x.CreatedDate >= FromDate && x.CreatedDate <= ToDate).Count();
                    statObj.DoctorsCount = db.tblDoctors.Where(x => x.Status == true && x.CreatedDate >= FromDate && x.CreatedDate <= ToDate).Count();
                    statObj.HerbalsCount = db.tblProfessionals.Where(x => x.Status == true && x.CreatedDate >= FromDate && x.CreatedDate <= ToDate).Count();
                    // Appointments are counted by request date, not by scheduled date, and in any
                    // status.
                    statObj.AppointsCount = db.tblAppointments.Where(x => x.CreatedDate >= FromDate && x.CreatedDate <= ToDate).Count();
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return statObj;
        }

        //To get the appointment summary
        public List<DAL_AppointmentInfo> GetAppointmentSummary(DateTime FromDate, DateTime ToDate, string pStatus)
        {
            // Returned empty, never null, when no rows match.
            List<DAL_AppointmentInfo> appointObjList = new List<DAL_AppointmentInfo>();

            try
            {
                using (var db = new RalvorioDBEntities())
                {
                    //Appointments requested in the range
                    var appointmentList = db.tblAppointments.Where(x => x.CreatedDate >= FromDate && x.CreatedDate <= ToDate).ToList();

                    // Each appointment then costs up to four more lookups (status, patient,
                    // doctor, speciality), run on the same context after ToList has read all rows.
                    foreach (var appointObj in appointmentList)
                    {
                        // The filter compares pStatus with the stored Status text using ordinal,
                        // case-sensitive string equality, so "all" is not treated as "All".
                        var statusObj = db.tblAppointmentStatus.Where(x => x.StatusId == appointObj.StatusId).SingleOrDefault();

                        // "All" keeps every status; otherwise only the named one.
                        if (pStatus != "All" && statusObj.Status != pStatus)
                        {
                            // The skip happens before the patient, doctor and speciality lookups,
                            // so a filtered-out appointment costs only the status query.
                            continue;
                        }

                        var patientObj = db.tblPatients.Where(x => x.PatientId == appointObj.PatientId).SingleOrDefault();
                        var doctorObj = db.tblDoctors.Where(x => x.DoctorId == appointObj.DoctorId).SingleOrDefault();

                        DAL_AppointmentInfo appointInfoObj = new DAL_AppointmentInfo();

                        appointInfoObj.AppointId = appointObj.AppointId;
                        appointInfoObj.PatientFirstName = patientObj.FirstName;
                        appointInfoObj.PatientLastName = patientObj.LastName;
                        appointInfoObj.PatientLocation = patientObj.Location;
                        appointInfoObj.DoctorFirstName = doctorObj.FirstName;
                        appointInfoObj.DoctorLastName = doctorObj.LastName;
                        appointInfoObj.DoctorLocation = doctorObj.Location;
                        // The speciality comes from the appointment's own SpecialityId, not from
                        // the doctor's record.
                        appointInfoObj.Speciality = db.tblSpecialities.Where(x => x.SpecialityId == appointObj.SpecialityId).SingleOrDefault().SpecialityName;
                        appointInfoObj.ScheduleDate = appointObj.ScheduledDate;
                        appointInfoObj.ScheduleStatus = statusObj.Status;
                        // Unlike the registration reports, the dates here stay DateTime values and
                        // are not turned into text.
                        appointInfoObj.RequestDate = appointObj.CreatedDate;

                        appointObjList.Add(appointInfoObj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return appointObjList;
        }

        //To get the email id for doctor notification
        public string GetEmailId(long doctorId)
        {
            // An empty string means the doctor was not found.
            string emailId = "";

            try
            {
                using (var db = new RalvorioDBEntities())
                {
                    //Get the doctor rec
                    var docObj = db.tblDoctors.Where(x => x.DoctorId == doctorId).SingleOrDefault();
                    if (docObj != null)
                    {
                        emailId = docObj.EmailID;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return emailId;
        }
    }
}
