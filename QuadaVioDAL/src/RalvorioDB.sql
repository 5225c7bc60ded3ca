-- RalvorioDB on MariaDB: the tables that RalvorioDBEntities maps, and the lookup rows the pages need.
CREATE DATABASE IF NOT EXISTS RalvorioDB CHARACTER SET utf8mb4;
USE RalvorioDB;

CREATE TABLE tblAppointmentStatus (
  StatusId INT NOT NULL,
  Status VARCHAR(50) NOT NULL,
  PRIMARY KEY (StatusId)
);

CREATE TABLE tblSpecialities (
  SpecialityId INT NOT NULL AUTO_INCREMENT,
  SpecialityName VARCHAR(100) NOT NULL,
  PRIMARY KEY (SpecialityId)
);

CREATE TABLE tblUserTypes (
  UserTypeId INT NOT NULL,
  UserTypeName VARCHAR(50) NOT NULL,
  PRIMARY KEY (UserTypeId)
);

CREATE TABLE tblUsers (
  UserId INT NOT NULL AUTO_INCREMENT,
  UserName VARCHAR(100) NOT NULL,
  UserTypeId INT NOT NULL,
  PRIMARY KEY (UserId),
  CONSTRAINT FK_tblUsers_tblUserTypes FOREIGN KEY (UserTypeId) REFERENCES tblUserTypes (UserTypeId)
);

CREATE TABLE tblFileUploads (
  FileUploadId BIGINT NOT NULL AUTO_INCREMENT,
  UploaderId INT NOT NULL,
  UserTypeId INT NOT NULL,
  FilePath VARCHAR(500) NOT NULL,
  UploadedBy VARCHAR(100) NULL,
  UploadedDate DATETIME NOT NULL,
  PRIMARY KEY (FileUploadId),
  CONSTRAINT FK_tblFileUploads_tblUserTypes FOREIGN KEY (UserTypeId) REFERENCES tblUserTypes (UserTypeId)
);

CREATE TABLE tblProfessionals (
  ProfId BIGINT NOT NULL AUTO_INCREMENT,
  FirstName VARCHAR(100) NOT NULL,
  LastName VARCHAR(100) NULL,
  Gender VARCHAR(10) NULL,
  DOB DATETIME NULL,
  Address1 VARCHAR(200) NULL,
  Address2 VARCHAR(200) NULL,
  Location VARCHAR(100) NULL,
  Country VARCHAR(100) NULL,
  MobileNo VARCHAR(20) NULL,
  EmailId VARCHAR(100) NULL,
  AssociationNo VARCHAR(50) NULL,
  Status BOOLEAN NOT NULL,
  CreatedDate DATETIME NOT NULL,
  PRIMARY KEY (ProfId)
);

CREATE TABLE tblDoctors (
  DoctorId BIGINT NOT NULL AUTO_INCREMENT,
  FirstName VARCHAR(100) NOT NULL,
  LastName VARCHAR(100) NULL,
  Gender VARCHAR(10) NULL,
  DOB DATETIME NULL,
  Address1 VARCHAR(200) NULL,
  Address2 VARCHAR(200) NULL,
  Location VARCHAR(100) NULL,
  Experience INT NULL,
  PrimaryHealthFacility VARCHAR(200) NULL,
  SpecialityId INT NOT NULL,
  MCDNNo VARCHAR(50) NULL,
  MobileNo VARCHAR(20) NULL,
  EmailID VARCHAR(100) NULL,
  Status BOOLEAN NOT NULL,
  ApprovedState BOOLEAN NOT NULL,
  ApprovedBy VARCHAR(100) NULL,
  ApprovedDate DATETIME NULL,
  CreatedDate DATETIME NOT NULL,
  ModifiedBy VARCHAR(100) NULL,
  ModifiedDate DATETIME NULL,
  PRIMARY KEY (DoctorId)
);

CREATE TABLE tblPatients (
  PatientId BIGINT NOT NULL AUTO_INCREMENT,
  FirstName VARCHAR(100) NOT NULL,
  LastName VARCHAR(100) NULL,
  Gender VARCHAR(10) NULL,
  DOB DATETIME NULL,
  Address1 VARCHAR(200) NULL,
  Address2 VARCHAR(200) NULL,
  Location VARCHAR(100) NULL,
  MobileNo VARCHAR(20) NULL,
  EmailId VARCHAR(100) NULL,
  BloodGroup VARCHAR(10) NULL,
  Height VARCHAR(20) NULL,
  Weight VARCHAR(20) NULL,
  HIVStatus VARCHAR(20) NULL,
  Status BOOLEAN NOT NULL,
  CreatedDate DATETIME NOT NULL,
  PRIMARY KEY (PatientId)
);

CREATE TABLE tblAppointments (
  AppointId BIGINT NOT NULL AUTO_INCREMENT,
  PatientId BIGINT NOT NULL,
  DoctorId BIGINT NOT NULL,
  SpecialityId INT NOT NULL,
  ScheduledDate DATETIME NOT NULL,
  ScheduledBy VARCHAR(100) NULL,
  Notes VARCHAR(1000) NULL,
  StatusId INT NOT NULL,
  CreatedBy VARCHAR(100) NULL,
  CreatedDate DATETIME NOT NULL,
  ModifiedBy VARCHAR(100) NULL,
  ModifiedDate DATETIME NULL,
  PRIMARY KEY (AppointId),
  CONSTRAINT FK_tblAppointments_tblAppointmentStatus FOREIGN KEY (StatusId) REFERENCES tblAppointmentStatus (StatusId),
  CONSTRAINT FK_tblAppointments_tblSpecialities FOREIGN KEY (SpecialityId) REFERENCES tblSpecialities (SpecialityId),
  CONSTRAINT FK_tblAppointments_tblDoctors FOREIGN KEY (DoctorId) REFERENCES tblDoctors (DoctorId),
  CONSTRAINT FK_tblAppointments_tblPatients FOREIGN KEY (PatientId) REFERENCES tblPatients (PatientId)
);
INSERT INTO tblAppointmentStatus (StatusId, Status) VALUES (1, 'Pending'), (2, 'Confirmed'), (3, 'Completed'), (4, 'Cancelled');

INSERT INTO tblUserTypes (UserTypeId, UserTypeName) VALUES (1, 'Admin'), (2, 'Doctor'), (3, 'Patient'), (4, 'Herbal');
