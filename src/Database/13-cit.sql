-- CIT (refactor) exchange: files sent to and received from CIT, and the credit line changes read from them.
ALTER TABLE Customer ADD COLUMN IF NOT EXISTS RefactorCustomerNo varchar(30);

CREATE TABLE CitFile (
    Id serial primary key,
    FileType varchar(30) NOT NULL,
    FileName varchar(200) NOT NULL,
    FileData bytea,
    FileDate timestamp NOT NULL DEFAULT now(),
    RecordCount int NOT NULL DEFAULT 0,
    TotalAmount numeric(18,2) NOT NULL DEFAULT 0,
    Status varchar(30) NOT NULL DEFAULT 'New',
    Message varchar(500),
    CreatedBy int
);

CREATE TABLE CitCreditLineChange (
    Id serial primary key,
    CitFileId int NOT NULL,
    CustomerId int,
    JALRINEXCustomerNo varchar(20),
    RefactorCustomerNo varchar(30),
    CustomerName varchar(200),
    OldLineType varchar(30),
    NewLineType varchar(30),
    OldLineAmount numeric(18,2) NOT NULL DEFAULT 0,
    NewLineAmount numeric(18,2) NOT NULL DEFAULT 0,
    DateOfUpdate timestamp NOT NULL DEFAULT now(),
    Status varchar(30),
    Exception varchar(500)
);

CREATE TABLE RefactorMaintenanceType (
    Id serial primary key,
    Name varchar(100) NOT NULL,
    FileType varchar(30) NOT NULL,
    ScreenId int
);

INSERT INTO RefactorMaintenanceType (Name, FileType, ScreenId) VALUES
    ('Credit Line Changes', 'CreditLineChange', 14),
    ('Batch Order Transmission', 'BatchOrder', 15),
    ('Credit Decision Update', 'CreditDecision', 16),
    ('Axim Report', 'Axim', 17);
