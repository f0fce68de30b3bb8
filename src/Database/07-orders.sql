-- Orders, assignments, invoices, terms.
CREATE TABLE OrderStatus (
    Id serial primary key,
    StatusName varchar(30) NOT NULL
);
INSERT INTO OrderStatus (StatusName) VALUES ('Pending'), ('Approved'), ('Declined'), ('Cancelled');

CREATE TABLE OrderReasonCode (
    Id serial primary key,
    ReasonCode varchar(20) NOT NULL,
    Description varchar(200),
    IsPendingReason boolean NOT NULL DEFAULT false
);
INSERT INTO OrderReasonCode (ReasonCode, Description, IsPendingReason) VALUES
    ('CL', 'Over credit limit', true),
    ('CI', 'Credit information requested', true),
    ('PD', 'Customer past due', true),
    ('OK', 'Within credit line', false),
    ('DC', 'Declined by credit', false);

CREATE TABLE AssignmentDocumentType (
    Id serial primary key,
    DocumentType varchar(100) NOT NULL
);
INSERT INTO AssignmentDocumentType (DocumentType) VALUES ('Invoice'), ('Credit Memo'), ('Bill of Lading'), ('Purchase Order');

CREATE TABLE Terms (
    Id serial primary key,
    TermName varchar(100) NOT NULL,
    Days int NOT NULL DEFAULT 0,
    DiscountPercent numeric(9,4),
    DiscountDays int,
    IsActive boolean NOT NULL DEFAULT true
);
INSERT INTO Terms (TermName, Days, DiscountPercent, DiscountDays) VALUES ('Net 30', 30, NULL, NULL), ('2% 10 Net 30', 30, 2, 10);

ALTER TABLE Orders ADD COLUMN IF NOT EXISTS ShipDate date;
ALTER TABLE Orders ADD COLUMN IF NOT EXISTS TermsId int;
ALTER TABLE Orders ADD COLUMN IF NOT EXISTS Comments varchar(500);
ALTER TABLE Orders ADD COLUMN IF NOT EXISTS IsClientOrder boolean NOT NULL DEFAULT false;
ALTER TABLE Orders ADD COLUMN IF NOT EXISTS IsArchived boolean NOT NULL DEFAULT false;
ALTER TABLE Orders ADD COLUMN IF NOT EXISTS ArchivedDate timestamp;
ALTER TABLE Orders ADD COLUMN IF NOT EXISTS ModifiedBy int;
ALTER TABLE Orders ADD COLUMN IF NOT EXISTS ModifiedDate timestamp;

ALTER TABLE Assignment ADD COLUMN IF NOT EXISTS DocumentTypeId int;
ALTER TABLE Assignment ADD COLUMN IF NOT EXISTS Comments varchar(500);
ALTER TABLE Assignment ADD COLUMN IF NOT EXISTS ApproverNotes varchar(500);
ALTER TABLE Assignment ADD COLUMN IF NOT EXISTS ApprovedBy int;
ALTER TABLE Assignment ADD COLUMN IF NOT EXISTS ApprovedDate timestamp;
ALTER TABLE Assignment ADD COLUMN IF NOT EXISTS ArchivedDate timestamp;
