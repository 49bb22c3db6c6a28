-- Creates the Home Manager database at schema version 1 (run by HomeManagerDatabase.Create).
CREATE TABLE FileAttachments (
  FileAttachmentID INTEGER NOT NULL PRIMARY KEY,
  RecordType VARCHAR(20),
  Record_ID INTEGER,
  FileData BLOB SUB_TYPE 0,
  FileName VARCHAR(1024),
  IsPicture SMALLINT
);
CREATE GENERATOR GEN_FILEATTACHMENTS;

CREATE TABLE tblAttachments (
  AttachmentID INTEGER NOT NULL PRIMARY KEY,
  Asset_ID INTEGER,
  FilePath VARCHAR(50)
);
CREATE GENERATOR GEN_TBLATTACHMENTS;

CREATE TABLE Homes (
  HomeID INTEGER NOT NULL PRIMARY KEY,
  HomeDescription VARCHAR(100),
  City VARCHAR(50),
  State VARCHAR(50)
);
INSERT INTO Homes (HomeID, HomeDescription, City, State) VALUES (1, 'My Home', '', '');

CREATE TABLE SCHEMAVERSION (
  SCHEMAVERSION INTEGER NOT NULL
);
INSERT INTO SCHEMAVERSION (SCHEMAVERSION) VALUES (1);

SET TERM ^ ;

CREATE PROCEDURE PL_FILEATTACHMENTS
RETURNS (FileAttachmentID INTEGER, RecordType VARCHAR(20), Record_ID INTEGER, FileData BLOB SUB_TYPE 0, FileName VARCHAR(1024), IsPicture SMALLINT)
AS
BEGIN
  FOR SELECT FileAttachmentID, RecordType, Record_ID, FileData, FileName, IsPicture FROM FileAttachments
    INTO :FileAttachmentID, :RecordType, :Record_ID, :FileData, :FileName, :IsPicture
  DO SUSPEND;
END^

CREATE PROCEDURE PK_FILEATTACHMENTS (P_FileAttachmentID INTEGER)
RETURNS (FileAttachmentID INTEGER, RecordType VARCHAR(20), Record_ID INTEGER, FileData BLOB SUB_TYPE 0, FileName VARCHAR(1024), IsPicture SMALLINT)
AS
BEGIN
  FOR SELECT FileAttachmentID, RecordType, Record_ID, FileData, FileName, IsPicture FROM FileAttachments WHERE FileAttachmentID = :P_FileAttachmentID
    INTO :FileAttachmentID, :RecordType, :Record_ID, :FileData, :FileName, :IsPicture
  DO SUSPEND;
END^

CREATE PROCEDURE PI_FILEATTACHMENTS (P_FileAttachmentID INTEGER, P_RecordType VARCHAR(20), P_Record_ID INTEGER, P_FileData BLOB SUB_TYPE 0, P_FileName VARCHAR(1024), P_IsPicture SMALLINT)
RETURNS (FileAttachmentID INTEGER)
AS
BEGIN
  FileAttachmentID = GEN_ID(GEN_FILEATTACHMENTS, 1);
  INSERT INTO FileAttachments (FileAttachmentID, RecordType, Record_ID, FileData, FileName, IsPicture)
    VALUES (:FileAttachmentID, :P_RecordType, :P_Record_ID, :P_FileData, :P_FileName, :P_IsPicture);
END^

CREATE PROCEDURE PU_FILEATTACHMENTS (P_FileAttachmentID INTEGER, P_RecordType VARCHAR(20), P_Record_ID INTEGER, P_FileData BLOB SUB_TYPE 0, P_FileName VARCHAR(1024), P_IsPicture SMALLINT)
AS
BEGIN
  UPDATE FileAttachments SET RecordType = :P_RecordType, Record_ID = :P_Record_ID, FileData = :P_FileData, FileName = :P_FileName, IsPicture = :P_IsPicture WHERE FileAttachmentID = :P_FileAttachmentID;
END^

CREATE PROCEDURE PD_FILEATTACHMENTS (P_FileAttachmentID INTEGER)
AS
BEGIN
  DELETE FROM FileAttachments WHERE FileAttachmentID = :P_FileAttachmentID;
END^

CREATE PROCEDURE PL_TBLATTACHMENTS
RETURNS (AttachmentID INTEGER, Asset_ID INTEGER, FilePath VARCHAR(50))
AS
BEGIN
  FOR SELECT AttachmentID, Asset_ID, FilePath FROM tblAttachments
    INTO :AttachmentID, :Asset_ID, :FilePath
  DO SUSPEND;
END^

CREATE PROCEDURE PK_TBLATTACHMENTS (P_AttachmentID INTEGER)
RETURNS (AttachmentID INTEGER, Asset_ID INTEGER, FilePath VARCHAR(50))
AS
BEGIN
  FOR SELECT AttachmentID, Asset_ID, FilePath FROM tblAttachments WHERE AttachmentID = :P_AttachmentID
    INTO :AttachmentID, :Asset_ID, :FilePath
  DO SUSPEND;
END^

CREATE PROCEDURE PI_TBLATTACHMENTS (P_AttachmentID INTEGER, P_Asset_ID INTEGER, P_FilePath VARCHAR(50))
RETURNS (AttachmentID INTEGER)
AS
BEGIN
  AttachmentID = GEN_ID(GEN_TBLATTACHMENTS, 1);
  INSERT INTO tblAttachments (AttachmentID, Asset_ID, FilePath)
    VALUES (:AttachmentID, :P_Asset_ID, :P_FilePath);
END^

CREATE PROCEDURE PU_TBLATTACHMENTS (P_AttachmentID INTEGER, P_Asset_ID INTEGER, P_FilePath VARCHAR(50))
RETURNS (AttachmentID INTEGER)
AS
BEGIN
  UPDATE tblAttachments SET Asset_ID = :P_Asset_ID, FilePath = :P_FilePath WHERE AttachmentID = :P_AttachmentID;
  AttachmentID = :P_AttachmentID;
END^

CREATE PROCEDURE PD_TBLATTACHMENTS (P_AttachmentID INTEGER)
AS
BEGIN
  DELETE FROM tblAttachments WHERE AttachmentID = :P_AttachmentID;
END^

CREATE PROCEDURE PL_HOMES
RETURNS (HomeID INTEGER, HomeDescription VARCHAR(100), City VARCHAR(50), State VARCHAR(50))
AS
BEGIN
  FOR SELECT HomeID, HomeDescription, City, State FROM Homes
    INTO :HomeID, :HomeDescription, :City, :State
  DO SUSPEND;
END^

SET TERM ; ^
