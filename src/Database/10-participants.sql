-- Participants: contacts and participant loan maintenance.
CREATE TABLE ParticipantContact (
    Id serial primary key,
    ParticipantId int NOT NULL,
    ContactName varchar(200) NOT NULL,
    Title varchar(100),
    Phone varchar(30),
    Email varchar(200)
);

CREATE TABLE ParticipantMaintenance (
    Id serial primary key,
    ParticipantId int NOT NULL,
    ClientId int,
    SubLoanId int NOT NULL,
    AdjustmentTypeId int NOT NULL,
    FeeTypeId int,
    Amount numeric(18,2) NOT NULL DEFAULT 0,
    EffectiveDate date NOT NULL DEFAULT current_date,
    Comment varchar(500),
    CreatedBy int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);
