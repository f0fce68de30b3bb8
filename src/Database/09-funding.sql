-- Funding: client and participant fundings with their two approvals, fee and payment types, on-account cash.
CREATE TABLE FundingFeeType (
    Id serial primary key,
    FeeTypeName varchar(100) NOT NULL,
    FeeAmount numeric(18,2) NOT NULL DEFAULT 0
);

INSERT INTO FundingFeeType (FeeTypeName, FeeAmount) VALUES ('Wire Fee', 25), ('ACH Fee', 5), ('Overnight Check Fee', 15);

CREATE TABLE PaymentType (
    Id serial primary key,
    PaymentTypeName varchar(100) NOT NULL
);

INSERT INTO PaymentType (PaymentTypeName) VALUES ('Wire'), ('ACH'), ('Check');

CREATE TABLE ClientFunding (
    Id serial primary key,
    ClientId int NOT NULL,
    SubLoanId int NOT NULL,
    FeeTypeId int,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    FeeAmount numeric(18,2) NOT NULL DEFAULT 0,
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    RequestDate date NOT NULL DEFAULT current_date,
    FundingDate date,
    Comment varchar(500),
    CreatedBy int,
    ApprovedIBy int,
    ApprovedIDate timestamp,
    ApprovedIIBy int,
    ApprovedIIDate timestamp,
    DeletedBy int
);

CREATE TABLE ParticipantFunding (
    Id serial primary key,
    ParticipantId int NOT NULL,
    SubLoanId int NOT NULL,
    PaymentTypeId int,
    FeeTypeId int,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    FeeAmount numeric(18,2) NOT NULL DEFAULT 0,
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    RequestDate date NOT NULL DEFAULT current_date,
    FundingDate date,
    Comment varchar(500),
    CreatedBy int,
    ApprovedIBy int,
    ApprovedIDate timestamp,
    ApprovedIIBy int,
    ApprovedIIDate timestamp,
    DeletedBy int
);

ALTER TABLE LoanTransaction ADD COLUMN IF NOT EXISTS ClientFundingId int;

CREATE TABLE OnAccountCash (
    Id serial primary key,
    ClientId int NOT NULL,
    CustomerId int,
    CheckNo varchar(50),
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    AppliedAmount numeric(18,2) NOT NULL DEFAULT 0,
    ReceivedDate date NOT NULL DEFAULT current_date,
    IsNonFactored boolean NOT NULL DEFAULT false,
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    Comment varchar(500),
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ApprovedBy int,
    ApprovedDate timestamp
);
