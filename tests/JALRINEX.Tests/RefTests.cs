/*
 * Integration tests for reference-data endpoints, from countries and states through code tables,
 * carriers, system settings, eligibility criteria and customer types. Most tests save through a
 * POST endpoint, then confirm the row in the list endpoint, in one or more lookups, and sometimes
 * directly in the table by SQL. The static helpers share those checks. Saved asserts a successful
 * save and hands back the id. CodeTable runs a full create, list, lookup, rename and deactivate
 * cycle for code-and-description tables. The last tests cover refused input and lookup filtering
 * by active state.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JALRINEX.Tests
{
    public class RefTests
    {
        /// <summary>
        /// Returns the prefix plus eight hex characters from a new GUID, so names from repeated
        /// runs rarely collide. An empty prefix yields just the eight characters.
        /// </summary>
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// A save reply must have Status 1; the Id it carries is the row created or updated.
        /// </summary>
        private static int Saved(JToken response)
        {
            Assert.Equal(1, (int)response["Status"]);
            return (int)response["Id"];
        }

        /// <summary>
        /// Appends RETURNING Id, so sql must be one INSERT without its own RETURNING clause. The
        /// inserted id comes back as an int.
        /// </summary>
        private static int Seed(string sql, object param)
        {
            return Api.Scalar<int>(sql + " RETURNING Id", param);
        }

        /// <summary>
        /// Passes when some row in the list has the given Id and its field, read as a string,
        /// equals value.
        /// </summary>
        private static void Listed(string path, int id, string field, string value)
        {
            Assert.Contains(Api.Get(path), t => (int)t["Id"] == id && (string)t[field] == value);
        }

        /// <summary>
        /// Lookup values are compared as text against id.ToString(), and the text must match
        /// exactly. The helper returns false instead of failing, so callers can assert presence or
        /// absence.
        /// </summary>
        private static bool InLookup(string path, int id, string text)
        {
            return Api.Get(path).Any(t => (string)t["value"] == id.ToString() && (string)t["text"] == text);
        }

        /// <summary>
        /// table is spliced into the SQL text, so callers pass fixed table names. Lookup text is
        /// expected in the form "code - description". The second POST carries the same Id, so it is
        /// an update: it must return that id, rename the row and set IsActive false, after which
        /// the lookup no longer shows it.
        /// </summary>
        private static void CodeTable(string table, string api, string lookup)
        {
            var code = Unique("C");
            var id = Saved(Api.Post(api, new { Code = code, Description = "Seeded " + code, IsActive = true }));
            Listed(api, id, "Description", "Seeded " + code);
            Assert.True(InLookup(lookup, id, code + " - Seeded " + code));
            Assert.Equal(id, Saved(Api.Post(api, new { Id = id, Code = code, Description = "Renamed", IsActive = false })));
            Assert.Equal("Renamed", Api.Scalar<string>("SELECT Description FROM " + table + " WHERE Id = @id", new { id }));
            Assert.False(InLookup(lookup, id, code + " - Renamed"));
        }

        [Fact]
        public void Ref1_Countries()
        {
            var name = Unique("Country");
            // Unique("") gives a bare eight-character code.
            var id = Saved(Api.Post("api/CountryApi", new { Code = Unique(""), Name = name, IsActive = true }));
            Listed("api/CountryApi", id, "Name", name);
            Assert.True(InLookup("api/CountryLookUpApi", id, name));
            // Checks in the table that IsActive true was stored.
            Assert.True(Api.Scalar<bool>("SELECT IsActive FROM Country WHERE Id = @id", new { id }));
        }

        [Fact]
        public void Ref2_States()
        {
            // The seeded country uses the same unique value for both code and name.
            var country = Seed("INSERT INTO Country (Code, Name) VALUES (@code, @code)", new { code = Unique("K") });
            var name = Unique("State");
            var id = Saved(Api.Post("api/StateApi", new { Code = "ST", Name = name, CountryId = country, IsActive = true }));
            // The list is expected to fill CountryName from the linked country.
            Assert.Contains(Api.Get("api/StateApi"), t => (int)t["Id"] == id && (int)t["CountryId"] == country && (string)t["CountryName"] != null);
            Assert.True(InLookup("api/StateLookup", id, name));
            // Posting with the existing Id updates the state's name in place, which is checked in
            // the table next.
            Saved(Api.Post("api/StateApi", new { Id = id, Code = "ST", Name = name + "x", CountryId = country, IsActive = true }));
            Assert.Equal(name + "x", Api.Scalar<string>("SELECT Name FROM State WHERE Id = @id", new { id }));
        }

        [Fact]
        public void Ref3_Industries()
        {
            var name = Unique("Industry");
            var id = Saved(Api.Post("api/IndustryApi", new { Code = "5411", Name = name, IsActive = true }));
            Listed("api/IndustryApi", id, "Name", name);
            Assert.True(InLookup("api/IndustryLookup", id, name));
        }

        [Fact]
        public void Ref4_SourcesAndBDOs()
        {
            var source = Unique("Source");
            var sourceId = Saved(Api.Post("api/SourceApi", new { Name = source, IsActive = true }));
            Listed("api/SourceApi", sourceId, "Name", source);
            Assert.True(InLookup("api/SourceLookup", sourceId, source));
            var bdo = Unique("BDO");
            var id = Saved(Api.Post("api/BDOApi", new { Name = bdo, SourceId = sourceId, Email = "b@x.com", IsActive = true }));
            Listed("api/BDOApi", id, "SourceName", source);
            // The source is new, so the BDO just saved is the only entry its filtered lookup can
            // return.
            var lookup = Api.Get("api/BDOLookup?sourceId=" + sourceId);
            Assert.Equal(id.ToString(), (string)lookup.Single()["value"]);
        }

        [Fact]
        public void Ref5_LoanTypes()
        {
            CodeTable("LoanType", "api/LoanTypeApi", "api/LoanTypeLookup");
        }

        [Fact]
        public void Ref6_CreditCodes()
        {
            CodeTable("CreditCode", "api/CreditCodeApi", "api/CreditCodeLookup");
        }

        [Fact]
        public void Ref7_ChargeBackCodes()
        {
            CodeTable("ChargeBackCode", "api/ChargeBackCodeApi", "api/ChargeBackReasonCode");
        }

        [Fact]
        public void Ref8_ShippingCarriers()
        {
            var name = Unique("Carrier");
            var id = Saved(Api.Post("api/ShippingCarrierApi", new { Code = "UPSN", Name = name, IsActive = true }));
            Listed("api/ShippingCarrierApi", id, "Name", name);
            // Both lookup routes, which differ only in letter case, must list the new carrier.
            Assert.True(InLookup("api/ShippingCarrierLookUpApi", id, name));
            Assert.True(InLookup("api/ShippingCarrierLookup", id, name));
        }

        [Fact]
        public void Ref9_Underwriters()
        {
            var name = Unique("Writer");
            var id = Saved(Api.Post("api/UnderWriterApi", new { Name = name, Phone = "555", IsActive = true }));
            Listed("api/UnderWriterApi", id, "Phone", "555");
            Assert.True(InLookup("api/UnderwriterLookup", id, name));
        }

        [Fact]
        public void Ref10_AccountExecutives()
        {
            var name = Unique("Exec");
            var id = Saved(Api.Post("api/AccountExecutiveApi", new { Name = name, Email = "e@x.com", IsActive = true }));
            Listed("api/AccountExecutiveApi", id, "Email", "e@x.com");
            Assert.True(InLookup("api/AccountExecutiveLookUpApi", id, name));
            Assert.True(InLookup("api/AccountExecutiveLookup", id, name));
        }

        [Fact]
        public void Ref11_NonFactoredTypes()
        {
            var code = Unique("N");
            var id = Saved(Api.Post("api/NonFactoredApi", new { Code = code, Description = code + " cash", IsActive = true }));
            Listed("api/NonFactoredApi", id, "Code", code);
            Assert.True(InLookup("api/NonFactoredLookup", id, code + " cash"));
        }

        [Fact]
        public void Ref12_IneligibleCodes()
        {
            CodeTable("IneligibleCode", "api/IneligibleCodeApi", "api/IneligibleCodeLookUpApi");
        }

        [Fact]
        public void Ref13_CompanyTypes()
        {
            var name = Unique("Company");
            var id = Seed("INSERT INTO CompanyType (Name) VALUES (@name)", new { name });
            Listed("api/CompanyTypeApi", id, "Name", name);
        }

        [Fact]
        public void Ref14_SystemMaintenance()
        {
            // The state is seeded with only code and name, both set to the same unique value.
            var state = Seed("INSERT INTO State (Code, Name) VALUES (@code, @code)", new { code = Unique("") });
            Assert.Contains(Api.Get("api/SystemMaintenanceLookup")["StateLookup"], t => (string)t["value"] == state.ToString());
            var company = Unique("Office");
            // ProcessingDate is sent as a plain date string.
            var id = Saved(Api.Post("api/SystemMaintenanceApi", new { CompanyName = company, StateId = state, PrimeRate = 8.5m, ProcessingDate = "2024-03-01" }));
            // The GET returns the current settings, which are expected to be the row just saved.
            var current = Api.Get("api/SystemMaintenanceApi");
            Assert.Equal(1, (int)current["Status"]);
            Assert.Equal(id, (int)current["Data"]["Id"]);
            Assert.Equal(8.5m, (decimal)current["Data"]["PrimeRate"]);
        }

        [Fact]
        public void Ref15_EligibilityCriteria()
        {
            // Criteria type 2 is expected to be labelled Participant.
            Assert.True(InLookup("api/EligibilityCriteriaTypeLookup", 2, "Participant"));
            Assert.Equal(1, (int)Api.Post("api/EligibilityCriteriaTypeLookup", new { Type = 1, ReferenceId = 3 })["Status"]);
            // A random reference id from 100000 upward keeps these criteria apart from others
            // saved for type 1.
            var client = new Random().Next(100000, int.MaxValue);
            Saved(Api.Post("api/EligibilityCriteriaApi", new { Type = 1, ReferenceId = client, PastDueDays = 90, CrossAgePercent = 50 }));
            // A second save for the same type and reference is expected to replace the first
            // instead of adding a row. The read then returns 60 days and ContraIneligible true,
            // and the table holds one row.
            Saved(Api.Post("api/EligibilityCriteriaApi", new { Type = 1, ReferenceId = client, PastDueDays = 60, ContraIneligible = true }));
            var criteria = Api.Get("api/EligibilityCriteriaApi?type=1&id=" + client);
            Assert.Equal(60, (int)criteria["PastDueDays"]);
            Assert.True((bool)criteria["ContraIneligible"]);
            Assert.Equal(1, Api.Scalar<int>("SELECT count(*) FROM EligibilityCriteria WHERE Type = 1 AND ReferenceId = @client", new { client }));
        }

        [Fact]
        public void Ref16_CustomerMaintenance()
        {
            // The lookup value comes back as text and is parsed to get the id of the "Customer
            // Type" entry.
            var type = int.Parse((string)Api.Get("api/CustomerMaintenanceLookupApi").First(t => (string)t["text"] == "Customer Type")["value"]);
            var description = Unique("Retail");
            var id = Saved(Api.Post("api/CustomerMaintenanceApi", new { TypeId = type, Description = description, IsActive = true }));
            Assert.Equal(type, Api.Scalar<int>("SELECT TypeId FROM CustomerMaintenance WHERE Id = @id AND Description = @description", new { id, description }));
            Assert.Contains(Api.Get("api/CustomerTypeLookupApi"), t => (int)t["value"] == id && (string)t["text"] == description);
        }

        [Fact]
        public void CodesWithoutDescriptionKeepTheirTextInLookups()
        {
            var code = Unique("E");
            // With no description, the lookup text is the bare code, without the " - " separator.
            Assert.True(InLookup("api/CreditCodeLookup", Saved(Api.Post("api/CreditCodeApi", new { Code = code })), code));
            Assert.True(InLookup("api/NonFactoredLookup", Saved(Api.Post("api/NonFactoredApi", new { Code = code })), code));
        }

        [Fact]
        public void DuplicateCodeIsRefused()
        {
            var code = Unique("D");
            Saved(Api.Post("api/CreditCodeApi", new { Code = code, Description = "first" }));
            // The same code again, even with a new description, must be refused and must leave one
            // row.
            var again = Api.Post("api/CreditCodeApi", new { Code = code, Description = "second" });
            Assert.Equal(0, (int)again["Status"]);
            Assert.Equal(1, Api.Scalar<int>("SELECT count(*) FROM CreditCode WHERE Code = @code", new { code }));
        }

        [Fact]
        public void SavingAMissingRowFails()
        {
            // An id of int.MaxValue matches no existing row here, so the update is expected to
            // return Status 0.
            Assert.Equal(0, (int)Api.Post("api/SourceApi", new { Id = int.MaxValue, Name = Unique("S") })["Status"]);
        }

        [Fact]
        public void InvalidModelsAreNotSaved()
        {
            var name = Unique("NoCode");
            // A state without a Code and criteria without Type or ReferenceId are both refused,
            // and no state row with the name is written.
            Assert.Equal(0, (int)Api.Post("api/StateApi", new { Name = name })["Status"]);
            Assert.Equal(0, (int)Api.Post("api/EligibilityCriteriaApi", new { PastDueDays = 30 })["Status"]);
            Assert.Equal(0, Api.Scalar<int>("SELECT count(*) FROM State WHERE Name = @name", new { name }));
        }

        [Fact]
        public void LoanTypeLookupKeepsOnlyActiveTypes()
        {
            var code = Unique("L");
            // The type is seeded inactive directly in the table. The lookup must hide it until
            // IsActive is set true, then show it as "code - code".
            var id = Seed("INSERT INTO LoanType (Code, Description, IsActive) VALUES (@code, @code, false)", new { code });
            Assert.False(InLookup("api/LoanTypeLookup", id, code + " - " + code));
            Api.Sql("UPDATE LoanType SET IsActive = true WHERE Id = @id", new { id });
            Assert.True(InLookup("api/LoanTypeLookup", id, code + " - " + code));
        }
    }
}
