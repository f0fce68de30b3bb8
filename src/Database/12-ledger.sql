-- Ledger: transaction types (Sign: +1 raises the loan balance, -1 lowers it; Transfer Out rows carry a negative amount) and their fee and sub types,
-- term changes on invoices, customer verifications, and the date a notice of assignment went out.
CREATE TABLE IF NOT EXISTS TransactionType (
    Id serial primary key,
    TypeName varchar(50) NOT NULL,
    Sign int NOT NULL DEFAULT 1
);
ALTER TABLE TransactionType ADD COLUMN IF NOT EXISTS Sign int NOT NULL DEFAULT 1;

INSERT INTO TransactionType (TypeName, Sign)
SELECT v.TypeName, v.Sign FROM (VALUES ('Advance', 1), ('Collection', -1), ('Fee', 1), ('Interest', 1),
    ('Surcharge', 1), ('ChargeBack', 1), ('Adjustment', 1),
    ('Funding', 1), ('Transfer In', 1), ('Transfer Out', 1)) v(TypeName, Sign)
WHERE NOT EXISTS (SELECT 1 FROM TransactionType t WHERE t.TypeName = v.TypeName);

CREATE TABLE TransactionSubType (
    Id serial primary key,
    TransactionTypeId int NOT NULL,
    SubTypeName varchar(100) NOT NULL,
    IsFee boolean NOT NULL DEFAULT false
);

INSERT INTO TransactionSubType (TransactionTypeId, SubTypeName, IsFee)
SELECT t.Id, v.SubTypeName, v.IsFee FROM (VALUES ('Advance', 'Wire', false), ('Advance', 'ACH', false),
    ('Collection', 'Check', false), ('Collection', 'Wire', false), ('Collection', 'ACH', false),
    ('Fee', 'Wire Fee', true), ('Fee', 'Audit Fee', true), ('Fee', 'Late Fee', true)) v(TypeName, SubTypeName, IsFee)
JOIN TransactionType t ON t.TypeName = v.TypeName;

CREATE TABLE IF NOT EXISTS Verification (
    Id serial primary key,
    ClientId int NOT NULL,
    CustomerId int,
    InvoiceId int,
    VerificationDate date NOT NULL DEFAULT current_date,
    ContactName varchar(200),
    Status varchar(30) NOT NULL DEFAULT 'Verified',
    Comments varchar(500),
    VerifiedBy int
);

ALTER TABLE ClientCustomer ADD COLUMN IF NOT EXISTS NOADate date;
