/*
 * Stores extra names and addresses of a customer in CustomerNameAddress, with an IsDBA flag on
 * each row. The save inserts when Id is 0 and updates otherwise, and the list returns a customer's
 * rows sorted by name.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IMasterCustomerNamesAdderess
    {
        ResponseModel CustomerNameAddressAddUpdate(MasterCustomerNameAddressModel cust);
        IEnumerable<MasterCustomerNameAddressModel> GetCustomerNameAddressList(int CustomerId);
    }

    /// <summary>
    /// Other names and addresses (DBA names among them) under which a master customer is known.
    /// </summary>
    public class MasterCustomerNamesAdderess : IMasterCustomerNamesAdderess
    {
        public ResponseModel CustomerNameAddressAddUpdate(MasterCustomerNameAddressModel cust)
        {
            // A zero Id means a new row; the generated Id is copied onto the passed model and
            // returned in the response.
            if (cust.Id == 0)
            {
                cust.Id = DbHelper.Scalar<int>(@"INSERT INTO CustomerNameAddress (CustomerId, Name, Address1, Address2, City, StateId, Zip, CountryId, Phone, IsDBA, UserId)
                    VALUES (@CustomerId, @Name, @Address1, @Address2, @City, @StateId, @Zip, @CountryId, @Phone, @IsDBA, @UserId) RETURNING Id", cust);
                return new ResponseModel { Id = cust.Id, Status = (int)Status.Success, Message = "Name and address added." };
            }
            // CustomerId stays fixed on update; Status is the affected row count, so 0 means no
            // row had this Id.
            var rows = DbHelper.Execute(@"UPDATE CustomerNameAddress SET Name = @Name, Address1 = @Address1, Address2 = @Address2, City = @City, StateId = @StateId,
                Zip = @Zip, CountryId = @CountryId, Phone = @Phone, IsDBA = @IsDBA, UserId = @UserId WHERE Id = @Id", cust);
            return new ResponseModel { Id = cust.Id, Status = rows, Message = rows == 1 ? "Name and address updated." : "Name and address not found." };
        }

        public IEnumerable<MasterCustomerNameAddressModel> GetCustomerNameAddressList(int CustomerId)
        {
            // Rows of both IsDBA values come back together, sorted by Name only.
            return DbHelper.Query<MasterCustomerNameAddressModel>("SELECT * FROM CustomerNameAddress WHERE CustomerId = @CustomerId ORDER BY Name", new { CustomerId });
        }
    }
}
