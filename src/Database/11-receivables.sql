-- Receivables: the discount still open on an invoice; charge-backs are LoanTransaction rows of type ChargeBack.
ALTER TABLE Invoice ADD COLUMN IF NOT EXISTS DiscountAmount numeric(18,2) NOT NULL DEFAULT 0;
ALTER TABLE LoanTransaction ADD COLUMN IF NOT EXISTS ChargeBackType int;

