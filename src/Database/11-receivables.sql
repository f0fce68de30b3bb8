-- Receivables: the discount still open on an invoice; charge-backs are LoanTransaction rows of type ChargeBack.
ALTER TABLE Invoice ADD COLUMN IF NOT EXISTS DiscountAmount numeric(18,2) NOT NULL DEFAULT 0;
ALTER TABLE LoanTransaction ADD COLUMN IF NOT EXISTS ChargeBackType int;

CREATE TABLE IF NOT EXISTS CustomerContact (
    Id serial primary key,
    CustomerId int NOT NULL,
    ContactName varchar(200),
    Email varchar(200),
    Phone varchar(30)
);
