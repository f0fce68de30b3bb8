-- Loans: sub-loan setup references, loan adjustments, client maintenance, contingent liabilities.
CREATE TABLE IF NOT EXISTS ClientType (
    Id serial primary key,
    Name varchar(100) NOT NULL
);
INSERT INTO ClientType (Name) SELECT n FROM unnest(ARRAY['All Clients', 'Factoring', 'Asset Based Lending', 'Purchase Order Finance']) n
WHERE NOT EXISTS (SELECT 1 FROM ClientType);

CREATE TABLE InterestRateType (
    Id serial primary key,
    Name varchar(100) NOT NULL
);
INSERT INTO InterestRateType (Name) VALUES ('Fixed'), ('Prime Plus'), ('SOFR Plus');

CREATE TABLE MinimumInterestFeeType (
    Id serial primary key,
    Name varchar(100) NOT NULL
);
INSERT INTO MinimumInterestFeeType (Name) VALUES ('Monthly'), ('Quarterly'), ('Annual');

CREATE TABLE SettlementType (
    Id serial primary key,
    Name varchar(100) NOT NULL
);
INSERT INTO SettlementType (Name) VALUES ('Daily'), ('Weekly'), ('Monthly');

-- Kind: Collateral (changes collateral), Loan (posts a loan transaction), Contingent (contingent liability)
CREATE TABLE LoanAdjustmentType (
    Id serial primary key,
    Name varchar(100) NOT NULL,
    Kind varchar(20) NOT NULL,
    IsParticipant boolean NOT NULL DEFAULT false
);
INSERT INTO LoanAdjustmentType (Name, Kind, IsParticipant) VALUES
    ('Collateral Adjustment', 'Collateral', false),
    ('Loan Adjustment', 'Loan', false),
    ('Fee', 'Loan', false),
    ('Contingent Liability', 'Contingent', false),
    ('Participant Loan Adjustment', 'Loan', true),
    ('Participant Fee', 'Loan', true);

CREATE TABLE LoanFeeType (
    Id serial primary key,
    AdjustmentTypeId int NOT NULL,
    Name varchar(100) NOT NULL
);
INSERT INTO LoanFeeType (AdjustmentTypeId, Name) VALUES
    (3, 'Audit Fee'), (3, 'Wire Fee'), (3, 'Late Fee'), (4, 'Issuance Fee'),
    (6, 'Participation Fee'), (6, 'Servicing Fee');

CREATE TABLE LiabilityType (
    Id serial primary key,
    Name varchar(100) NOT NULL
);
INSERT INTO LiabilityType (Name) VALUES ('Standby Letter of Credit'), ('Commercial Letter of Credit'), ('Guarantee');

CREATE TABLE ClientMaintenance (
    Id serial primary key,
    ClientId int NOT NULL,
    SubLoanId int NOT NULL,
    CustomerId int,
    AdjustmentTypeId int,
    FeeTypeId int,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    EffectiveDate date NOT NULL DEFAULT current_date,
    Comment varchar(500),
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

-- Status: Pending, Active, Rejected, Release Initiated, Close Initiated, Released, Closed
CREATE TABLE ContingentLiability (
    Id serial primary key,
    MaintenanceId int,
    ClientId int NOT NULL,
    SubLoanId int NOT NULL,
    LiabilityTypeId int,
    Beneficiary varchar(200),
    ControlNumber varchar(50),
    IssueDate date,
    ExpirationDate date,
    LiabilityAmount numeric(18,2),
    TotalFee numeric(18,2),
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    Comment varchar(500),
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ApprovedBy int,
    ApprovedDate timestamp
);
