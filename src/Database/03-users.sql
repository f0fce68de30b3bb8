-- Users: screens and menus, screen access, client online logins, audit trail.
ALTER TABLE AppUser ADD COLUMN IF NOT EXISTS ModifiedBy int;
ALTER TABLE AppUser ADD COLUMN IF NOT EXISTS ModifiedDate timestamp;

CREATE TABLE Screen (
    Id serial primary key,
    ParentId int,
    Name varchar(100) NOT NULL,
    Url varchar(200),
    SortOrder int NOT NULL DEFAULT 0
);

CREATE TABLE ScreenAccess (
    Id serial primary key,
    UserId int NOT NULL,
    ScreenId int NOT NULL,
    CreatedBy int
);

CREATE TABLE ClientLogin (
    Id serial primary key,
    ClientId int NOT NULL,
    LoginName varchar(100) NOT NULL,
    Email varchar(200),
    PasswordHash varchar(200),
    IsActive boolean NOT NULL DEFAULT true,
    LastLoginDate timestamp,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ModifiedBy int
);

CREATE TABLE AuditHeader (
    Id serial primary key,
    ScreenId int,
    Name varchar(100) NOT NULL,
    TableName varchar(100) NOT NULL
);

CREATE TABLE AuditTrail (
    Id serial primary key,
    AuditHeaderId int NOT NULL,
    RecordId int,
    Action varchar(20) NOT NULL,
    FieldName varchar(100),
    OldValue text,
    NewValue text,
    UserId int,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

INSERT INTO Screen (Id, ParentId, Name, Url, SortOrder) VALUES
    (1, NULL, 'Administration', NULL, 1),
    (2, 1, 'Users', '/admin/users', 1),
    (3, 1, 'Screen Access', '/admin/screen-access', 2),
    (4, 1, 'Audit Trail', '/admin/audit-trail', 3),
    (5, 1, 'Change Password', '/admin/change-password', 4),
    (6, NULL, 'Client', NULL, 2),
    (7, 6, 'Client Setup', '/client/setup', 1),
    (8, 6, 'Client List', '/client/list', 2),
    (9, 6, 'Online Users', '/client/online-users', 3),
    (10, NULL, 'Customer', NULL, 3),
    (11, 10, 'Customer Setup', '/customer/setup', 1),
    (12, 10, 'Customer List', '/customer/list', 2),
    (13, NULL, 'CIT', NULL, 4),
    (14, 13, 'Credit Line Changes', '/cit/credit-line-changes', 1),
    (15, 13, 'Batch Order Transmission', '/cit/batch-order-transmission', 2),
    (16, 13, 'Credit Decision Update', '/cit/credit-decision-update', 3),
    (17, 13, 'Axim Report', '/cit/axim-report', 4);
ALTER SEQUENCE screen_id_seq RESTART WITH 100;

INSERT INTO AuditHeader (ScreenId, Name, TableName) VALUES
    (2, 'User', 'AppUser'),
    (3, 'Screen Access', 'ScreenAccess'),
    (7, 'Client', 'Client'),
    (7, 'Sub-Loan', 'SubLoan'),
    (9, 'Client Login', 'ClientLogin'),
    (11, 'Customer', 'Customer'),
    (11, 'Client Customer', 'ClientCustomer');

CREATE FUNCTION AuditChange() RETURNS trigger AS $$
DECLARE
    o jsonb := CASE WHEN TG_OP <> 'INSERT' THEN to_jsonb(OLD) END;
    n jsonb := CASE WHEN TG_OP <> 'DELETE' THEN to_jsonb(NEW) END;
    r jsonb := coalesce(n, o);
    actor text := coalesce(r->>'modifiedby', r->>'createdby');
    headerId int := (SELECT Id FROM AuditHeader WHERE lower(TableName) = TG_TABLE_NAME LIMIT 1);
    uid int := CASE WHEN actor ~ '^\d+$' THEN actor::int END;
BEGIN
    IF TG_OP = 'UPDATE' THEN
        INSERT INTO AuditTrail (AuditHeaderId, RecordId, Action, FieldName, OldValue, NewValue, UserId)
        SELECT headerId, (r->>'id')::int, 'Update', k,
            CASE WHEN k = 'passwordhash' THEN '***' ELSE o->>k END,
            CASE WHEN k = 'passwordhash' THEN '***' ELSE n->>k END, uid
        FROM jsonb_object_keys(n) k
        WHERE o->k IS DISTINCT FROM n->k AND k NOT IN ('modifiedby', 'modifieddate');
    ELSE
        INSERT INTO AuditTrail (AuditHeaderId, RecordId, Action, UserId) VALUES (headerId, (r->>'id')::int, initcap(TG_OP), uid);
    END IF;
    RETURN NULL;
END $$ LANGUAGE plpgsql;

DO $$
DECLARE t text;
BEGIN
    FOR t IN SELECT DISTINCT TableName FROM AuditHeader LOOP
        EXECUTE format('CREATE TRIGGER %sAudit AFTER INSERT OR UPDATE OR DELETE ON %s FOR EACH ROW EXECUTE FUNCTION AuditChange()', t, t);
    END LOOP;
END $$;
