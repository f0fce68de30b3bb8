-- Customers (debtors): types, contacts, notes, names and addresses, credit line history, new-customer queue.
ALTER TABLE Customer ADD COLUMN IF NOT EXISTS CustomerTypeId int;
ALTER TABLE Customer ADD COLUMN IF NOT EXISTS Website varchar(200);
ALTER TABLE Customer ADD COLUMN IF NOT EXISTS DunsNo varchar(20);
ALTER TABLE Customer ADD COLUMN IF NOT EXISTS CreditRating varchar(30);
ALTER TABLE Customer ADD COLUMN IF NOT EXISTS CreditReviewDate date;
ALTER TABLE Customer ADD COLUMN IF NOT EXISTS ModifiedBy int;
ALTER TABLE Customer ADD COLUMN IF NOT EXISTS ModifiedDate timestamp;

ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS ClientCustomerNo varchar(30);
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS CreditCodeId int;
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS BillingAddress1 varchar(200);
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS BillingAddress2 varchar(200);
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS BillingCity varchar(100);
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS BillingStateId int;
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS BillingZip varchar(20);
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS BillingPhone varchar(30);
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS BillingEmail varchar(200);
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS CreditInsuranceCarrier varchar(200);
ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS CreditInsuranceLimit numeric(18,2) NOT NULL DEFAULT 0;

CREATE SEQUENCE IF NOT EXISTS CustomerNoSeq START 100001;

CREATE TABLE CustomerContact (
    Id serial primary key,
    CustomerId int NOT NULL,
    FirstName varchar(100) NOT NULL,
    LastName varchar(100),
    Title varchar(100),
    Phone varchar(30),
    Fax varchar(30),
    Email varchar(200),
    IsEmail boolean NOT NULL DEFAULT false,
    UserId int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE CustomerNote (
    Id serial primary key,
    CustomerId int NOT NULL,
    Notes text NOT NULL,
    UserId int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE CustomerNameAddress (
    Id serial primary key,
    CustomerId int NOT NULL,
    Name varchar(200) NOT NULL,
    Address1 varchar(200),
    Address2 varchar(200),
    City varchar(100),
    StateId int,
    Zip varchar(20),
    CountryId int,
    Phone varchar(30),
    IsDBA boolean NOT NULL DEFAULT false,
    UserId int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE CustomerLineTypeHistory (
    Id serial primary key,
    CustomerId int NOT NULL,
    LineType varchar(30),
    CreditLimit numeric(18,2) NOT NULL DEFAULT 0,
    UserId int,
    ChangedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE CustomerQueue (
    Id serial primary key,
    ClientId int NOT NULL,
    OrderId int,
    CustomerId int,
    CustomerName varchar(200) NOT NULL,
    Address1 varchar(200),
    Address2 varchar(200),
    City varchar(100),
    StateId int,
    Zip varchar(20),
    CountryId int,
    Phone varchar(30),
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    UserId int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);
