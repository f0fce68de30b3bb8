-- Shared entities: clients, their sub-loans, customers (debtors), participants, orders, assignments, invoices, transactions, users.
CREATE TABLE Client (
    Id serial primary key,
    ClientNo varchar(20),
    ClientName varchar(200) NOT NULL,
    Address1 varchar(200),
    Address2 varchar(200),
    City varchar(100),
    StateId int,
    Zip varchar(20),
    CountryId int,
    Phone varchar(30),
    Fax varchar(30),
    Email varchar(200),
    IndustryId int,
    SourceId int,
    BDOId int,
    AccountExecutiveId int,
    UnderWriterId int,
    ClientTypeId int,
    Status varchar(30) NOT NULL DEFAULT 'Active',
    ApprovalPhase int NOT NULL DEFAULT 0,
    IsActive boolean NOT NULL DEFAULT true,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ModifiedBy int,
    ModifiedDate timestamp
);

CREATE TABLE SubLoan (
    Id serial primary key,
    ClientId int NOT NULL,
    SubLoanNo varchar(20),
    SubLoanName varchar(200),
    LoanTypeId int,
    IsMasterLoan boolean NOT NULL DEFAULT false,
    CreditLimit numeric(18,2) NOT NULL DEFAULT 0,
    AdvanceRate numeric(9,4) NOT NULL DEFAULT 0,
    InterestRate numeric(9,4) NOT NULL DEFAULT 0,
    InterestRateTypeId int,
    MinimumInterestFee numeric(18,2) NOT NULL DEFAULT 0,
    MinimumInterestFeeTypeId int,
    SettlementTypeId int,
    StartDate date,
    MaturityDate date,
    Status varchar(30) NOT NULL DEFAULT 'Active',
    IsActive boolean NOT NULL DEFAULT true,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE Customer (
    Id serial primary key,
    CustomerNo varchar(20),
    CustomerName varchar(200) NOT NULL,
    DBAName varchar(200),
    ParentCustomerId int,
    Address1 varchar(200),
    Address2 varchar(200),
    City varchar(100),
    StateId int,
    Zip varchar(20),
    CountryId int,
    Phone varchar(30),
    Fax varchar(30),
    Email varchar(200),
    CreditLimit numeric(18,2) NOT NULL DEFAULT 0,
    CreditCodeId int,
    LineType varchar(30),
    IsActive boolean NOT NULL DEFAULT true,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE ClientCustomer (
    Id serial primary key,
    ClientId int NOT NULL,
    CustomerId int NOT NULL,
    CreditLimit numeric(18,2) NOT NULL DEFAULT 0,
    TermsId int,
    Status varchar(30) NOT NULL DEFAULT 'Active',
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE Participant (
    Id serial primary key,
    ParticipantNo varchar(20),
    ParticipantName varchar(200) NOT NULL,
    Address1 varchar(200),
    City varchar(100),
    StateId int,
    Zip varchar(20),
    Phone varchar(30),
    Email varchar(200),
    Status varchar(30) NOT NULL DEFAULT 'Active',
    IsActive boolean NOT NULL DEFAULT true,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE ParticipantSubLoan (
    Id serial primary key,
    ParticipantId int NOT NULL,
    SubLoanId int NOT NULL,
    ParticipationPercent numeric(9,4) NOT NULL DEFAULT 0,
    Amount numeric(18,2) NOT NULL DEFAULT 0
);

CREATE TABLE Orders (
    Id serial primary key,
    ClientId int NOT NULL,
    CustomerId int,
    SubLoanId int,
    OrderNo varchar(30),
    PONumber varchar(50),
    OrderDate date NOT NULL DEFAULT current_date,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    ReasonCodeId int,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE Assignment (
    Id serial primary key,
    ClientId int NOT NULL,
    SubLoanId int,
    AssignmentNo varchar(30),
    AssignmentDate date NOT NULL DEFAULT current_date,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    Status varchar(30) NOT NULL DEFAULT 'New',
    IsArchived boolean NOT NULL DEFAULT false,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE Invoice (
    Id serial primary key,
    ClientId int NOT NULL,
    CustomerId int,
    SubLoanId int,
    AssignmentId int,
    OrderId int,
    InvoiceNo varchar(50) NOT NULL,
    PONumber varchar(50),
    InvoiceDate date NOT NULL DEFAULT current_date,
    DueDate date,
    TermsId int,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    PaidAmount numeric(18,2) NOT NULL DEFAULT 0,
    PaidDate date,
    IsFactored boolean NOT NULL DEFAULT true,
    IsEligible boolean NOT NULL DEFAULT true,
    IneligibleCodeId int,
    Status varchar(30) NOT NULL DEFAULT 'Open',
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE LoanTransaction (
    Id serial primary key,
    ClientId int NOT NULL,
    SubLoanId int,
    CustomerId int,
    InvoiceId int,
    TransactionDate date NOT NULL DEFAULT current_date,
    TransactionType varchar(50) NOT NULL,
    FeeTypeId int,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    Description varchar(500),
    IsReversed boolean NOT NULL DEFAULT false,
    ReversalOfId int,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE AppUser (
    Id serial primary key,
    UserName varchar(100) NOT NULL,
    FirstName varchar(100),
    LastName varchar(100),
    Email varchar(200),
    PasswordHash varchar(200),
    IsAdmin boolean NOT NULL DEFAULT false,
    IsActive boolean NOT NULL DEFAULT true,
    CreatedDate timestamp NOT NULL DEFAULT now()
);
