-- Client setup: detail flags, corporate info, contacts, owners, bank relationships, documents, notes, pricing.
ALTER TABLE Client ADD COLUMN IF NOT EXISTS Website varchar(200);
ALTER TABLE Client ADD COLUMN IF NOT EXISTS IsNotEmail boolean NOT NULL DEFAULT false;
ALTER TABLE Client ADD COLUMN IF NOT EXISTS VerificationId int;
ALTER TABLE Client ADD COLUMN IF NOT EXISTS IneligibleSetAside numeric(18,2) NOT NULL DEFAULT 0;
ALTER TABLE Client ADD COLUMN IF NOT EXISTS IneligibleSetAsideReason varchar(500);

CREATE TABLE ClientLookupItem (
    Id serial primary key,
    Category varchar(50) NOT NULL,
    Text varchar(100) NOT NULL
);

INSERT INTO ClientLookupItem (Category, Text) VALUES
    ('Verification', 'Full Verification'), ('Verification', 'Partial Verification'), ('Verification', 'No Verification'),
    ('Suffix', 'Jr.'), ('Suffix', 'Sr.'), ('Suffix', 'II'), ('Suffix', 'III'),
    ('InterestCalcDays', '360'), ('InterestCalcDays', '365'),
    ('CollectionDaysType', 'Business Days'), ('CollectionDaysType', 'Calendar Days'),
    ('CollectedFundsRateType', 'Fixed'), ('CollectedFundsRateType', 'Prime Plus'),
    ('MinCollateralMngmtFeeType', 'Monthly'), ('MinCollateralMngmtFeeType', 'Annual');

CREATE TABLE CorporateInfo (
    Id serial primary key,
    ClientId int NOT NULL,
    CompanyTypeId int,
    StateOfIncorporationId int,
    IncorporationDate date,
    FederalTaxId varchar(20),
    DunsNo varchar(20),
    FiscalYearEnd varchar(20),
    YearsInBusiness int,
    ModifiedBy int,
    ModifiedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE TradeStyle (
    Id serial primary key,
    CorporateInfoId int NOT NULL,
    TradeStyleName varchar(200) NOT NULL
);

CREATE TABLE ClientContact (
    Id serial primary key,
    ClientId int NOT NULL,
    FirstName varchar(100),
    LastName varchar(100),
    Title varchar(100),
    Phone varchar(30),
    Fax varchar(30),
    Email varchar(200),
    IsEmail boolean NOT NULL DEFAULT false,
    IsCreditEmail boolean NOT NULL DEFAULT false,
    IsOnlineAccess boolean NOT NULL DEFAULT false,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE OwnerInfo (
    Id serial primary key,
    ClientId int NOT NULL,
    ClientContactId int,
    FirstName varchar(100),
    LastName varchar(100),
    SuffixId int,
    SSN varchar(20),
    OwnershipPercent numeric(9,4) NOT NULL DEFAULT 0,
    DateOfBirth date,
    Address1 varchar(200),
    City varchar(100),
    StateId int,
    Zip varchar(20),
    Phone varchar(30),
    Email varchar(200),
    FileName varchar(260),
    FileData bytea,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE BankRelationship (
    Id serial primary key,
    BankRelationshipTypeId int NOT NULL,
    BankRelationshipTypeValue int NOT NULL,
    BankName varchar(200) NOT NULL,
    AccountName varchar(200),
    AccountNo varchar(50),
    RoutingNo varchar(20),
    AccountType varchar(30),
    ContactName varchar(200),
    Phone varchar(30),
    Address1 varchar(200),
    City varchar(100),
    StateId int,
    Zip varchar(20),
    IsApproved boolean NOT NULL DEFAULT false,
    ApprovedBy int,
    ApprovedDate timestamp,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE DocumentType (
    Id serial primary key,
    Name varchar(50) NOT NULL
);

INSERT INTO DocumentType (Name) VALUES ('Client'), ('Customer'), ('Participant'), ('Client Approval'), ('Assignment');

CREATE TABLE Document (
    Id serial primary key,
    DocumentTypeId int NOT NULL,
    DocumentTypeValue int NOT NULL,
    DocumentName varchar(200),
    Description varchar(500),
    FileName varchar(260) NOT NULL,
    FileData bytea,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE NotesHistory (
    Id serial primary key,
    TypeId int NOT NULL,
    TypeValue int NOT NULL,
    Notes text NOT NULL,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE ClientPricing (
    Id serial primary key,
    ClientId int NOT NULL,
    InterestRateTypeId int,
    InterestRate numeric(9,4) NOT NULL DEFAULT 0,
    InterestCalcDaysId int,
    CollectionDaysTypeId int,
    CollectionDays int NOT NULL DEFAULT 0,
    CollectedFundsRateTypeId int,
    CollectedFundsRate numeric(9,4) NOT NULL DEFAULT 0,
    MinInterestFeeTypeId int,
    MinInterestFee numeric(18,2) NOT NULL DEFAULT 0,
    MinCollateralMngmtFeeTypeId int,
    MinCollateralMngmtFee numeric(18,2) NOT NULL DEFAULT 0,
    FactoringFee numeric(9,4) NOT NULL DEFAULT 0,
    ModifiedBy int,
    ModifiedDate timestamp NOT NULL DEFAULT now()
);
