CREATE TABLE IF NOT EXISTS Country (Id serial primary key, Code varchar(10) NOT NULL UNIQUE, Name varchar(100) NOT NULL UNIQUE, IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS State (Id serial primary key, Code varchar(10) NOT NULL, Name varchar(100) NOT NULL, CountryId int NOT NULL DEFAULT 0, IsActive boolean NOT NULL DEFAULT true, UNIQUE (CountryId, Code));
CREATE TABLE IF NOT EXISTS Industry (Id serial primary key, Code varchar(20), Name varchar(100) NOT NULL UNIQUE, IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS Source (Id serial primary key, Name varchar(100) NOT NULL UNIQUE, IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS BDO (Id serial primary key, Name varchar(100) NOT NULL, SourceId int NOT NULL DEFAULT 0, Email varchar(100), Phone varchar(30), IsActive boolean NOT NULL DEFAULT true, UNIQUE (SourceId, Name));
CREATE TABLE IF NOT EXISTS ShippingCarrier (Id serial primary key, Code varchar(20), Name varchar(100) NOT NULL UNIQUE, IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS UnderWriter (Id serial primary key, Name varchar(100) NOT NULL UNIQUE, Email varchar(100), Phone varchar(30), IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS AccountExecutive (Id serial primary key, Name varchar(100) NOT NULL UNIQUE, Email varchar(100), Phone varchar(30), IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS LoanType (Id serial primary key, Code varchar(20) NOT NULL UNIQUE, Description varchar(200), IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS CreditCode (Id serial primary key, Code varchar(20) NOT NULL UNIQUE, Description varchar(200), IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS ChargeBackCode (Id serial primary key, Code varchar(20) NOT NULL UNIQUE, Description varchar(200), IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS NonFactored (Id serial primary key, Code varchar(20) NOT NULL UNIQUE, Description varchar(200), IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS IneligibleCode (Id serial primary key, Code varchar(20) NOT NULL UNIQUE, Description varchar(200), IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS CompanyType (Id serial primary key, Name varchar(100) NOT NULL UNIQUE);
CREATE TABLE IF NOT EXISTS SystemMaintenance (Id serial primary key, CompanyName varchar(200) NOT NULL, Address varchar(200), City varchar(100), StateId int, Zip varchar(20),
    CountryId int, Phone varchar(30), Email varchar(100), PrimeRate numeric(9,4) NOT NULL DEFAULT 0, ProcessingDate date, UserId int);
CREATE TABLE IF NOT EXISTS EligibilityCriteriaType (Id serial primary key, Name varchar(50) NOT NULL UNIQUE, IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS EligibilityCriteria (Id serial primary key, Type int NOT NULL, ReferenceId int NOT NULL, PastDueDays int NOT NULL DEFAULT 0,
    CrossAgePercent numeric(9,4) NOT NULL DEFAULT 0, ConcentrationPercent numeric(9,4) NOT NULL DEFAULT 0, ContraIneligible boolean NOT NULL DEFAULT false,
    ForeignIneligible boolean NOT NULL DEFAULT false, GovernmentIneligible boolean NOT NULL DEFAULT false, AffiliateIneligible boolean NOT NULL DEFAULT false, UNIQUE (Type, ReferenceId));
CREATE TABLE IF NOT EXISTS CustomerMaintenanceType (Id serial primary key, Name varchar(50) NOT NULL UNIQUE, IsActive boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS CustomerMaintenance (Id serial primary key, TypeId int NOT NULL, Description varchar(200) NOT NULL, IsActive boolean NOT NULL DEFAULT true, UNIQUE (TypeId, Description));

INSERT INTO Country (Code, Name) VALUES ('US', 'United States'), ('CA', 'Canada') ON CONFLICT DO NOTHING;
INSERT INTO CompanyType (Name) VALUES ('Corporation'), ('S Corporation'), ('Limited Liability Company'), ('Partnership'), ('Sole Proprietorship') ON CONFLICT DO NOTHING;
INSERT INTO EligibilityCriteriaType (Id, Name) VALUES (1, 'Client'), (2, 'Participant') ON CONFLICT DO NOTHING;
INSERT INTO CustomerMaintenanceType (Name) VALUES ('Customer Type'), ('Credit Line Type'), ('Customer Status') ON CONFLICT DO NOTHING;
INSERT INTO CustomerMaintenance (TypeId, Description) SELECT t.Id, v.Description FROM CustomerMaintenanceType t,
    (VALUES ('Commercial'), ('Government'), ('Retail'), ('Distributor')) v(Description) WHERE t.Name = 'Customer Type' ON CONFLICT DO NOTHING;
