-- Approvals: client approval history, terms changes, client and participant transfers, charge-backs, ineligible set-asides.
CREATE TABLE ClientApproval (
    Id serial primary key,
    ClientId int NOT NULL,
    Phase int NOT NULL,
    UserId int,
    Comment varchar(500),
    ApprovalDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE TermChange (
    Id serial primary key,
    InvoiceId int NOT NULL,
    OldTermsId int,
    OldDueDate date,
    OldTerms varchar(100),
    NewTerms varchar(100),
    NewTermsId int,
    NewDueDate date,
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    Comment varchar(500),
    ChangeDate date NOT NULL DEFAULT current_date,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ApprovedBy int,
    ApprovedDate timestamp
);

CREATE TABLE ClientTransfer (
    Id serial primary key,
    ClientId int NOT NULL,
    FromSubLoanId int NOT NULL,
    ToSubLoanId int NOT NULL,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    TransferDate date NOT NULL DEFAULT current_date,
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    Comment varchar(500),
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ApprovedBy int,
    ApprovedDate timestamp
);

CREATE TABLE ParticipantTransfer (
    Id serial primary key,
    SubLoanId int NOT NULL,
    FromParticipantId int NOT NULL,
    ToParticipantId int NOT NULL,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    TransferDate date NOT NULL DEFAULT current_date,
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    Comment varchar(500),
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ApprovedBy int,
    ApprovedDate timestamp
);

CREATE TABLE ChargeBack (
    Id serial primary key,
    ClientId int NOT NULL,
    CustomerId int,
    InvoiceId int,
    ChargeBackType int NOT NULL DEFAULT 1,
    WorkFlowRuleId int NOT NULL DEFAULT 1,
    ReasonCode varchar(50),
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    ChargeBackDate date NOT NULL DEFAULT current_date,
    Status varchar(30) NOT NULL DEFAULT 'Pending',
    Comment varchar(500),
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ApprovedBy int,
    ApprovedDate timestamp
);

CREATE TABLE InEligibleSetAside (
    Id serial primary key,
    ClientId int NOT NULL,
    CustomerId int,
    Description varchar(500),
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    EffectiveDate date,
    ExpiryDate date,
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ModifiedBy int,
    ModifiedDate timestamp
);
