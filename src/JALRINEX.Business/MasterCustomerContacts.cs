/*
 * Reads and writes a customer's contacts in CustomerContact. It offers a list sorted by name, a
 * save that inserts when Id is 0 and updates otherwise, and a toggle of the IsEmail flag that
 * reports the flag's new value.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IMasterCustomerContacts
    {
        IEnumerable<MasterCustomerContactsModel> GetCustomerContactsList(int CustomerId);
        ResponseModel SaveContact(MasterCustomerContactsModel contact);
        ResponseModel UpdateEmailFlagForContact(int ContactId);
    }

    /// <summary>
    /// Contacts of a master customer and the flag that selects who receives e-mails.
    /// </summary>
    public class MasterCustomerContacts : IMasterCustomerContacts
    {
        public IEnumerable<MasterCustomerContactsModel> GetCustomerContactsList(int CustomerId)
        {
            return DbHelper.Query<MasterCustomerContactsModel>("SELECT * FROM CustomerContact WHERE CustomerId = @CustomerId ORDER BY FirstName, LastName", new { CustomerId });
        }

        public ResponseModel SaveContact(MasterCustomerContactsModel contact)
        {
            // An Id of 0 marks a new contact; the generated Id is written back onto the passed
            // model and returned.
            if (contact.Id == 0)
            {
                contact.Id = DbHelper.Scalar<int>(@"INSERT INTO CustomerContact (CustomerId, FirstName, LastName, Title, Phone, Fax, Email, IsEmail, UserId)
                    VALUES (@CustomerId, @FirstName, @LastName, @Title, @Phone, @Fax, @Email, @IsEmail, @UserId) RETURNING Id", contact);
                return new ResponseModel { Id = contact.Id, Status = (int)Status.Success, Message = "Contact saved." };
            }
            // CustomerId is not in the SET list, so an edit cannot move a contact to another
            // customer; Status carries the affected row count, 0 when no contact has this Id.
            var rows = DbHelper.Execute(@"UPDATE CustomerContact SET FirstName = @FirstName, LastName = @LastName, Title = @Title, Phone = @Phone, Fax = @Fax,
                Email = @Email, IsEmail = @IsEmail, UserId = @UserId WHERE Id = @Id", contact);
            return new ResponseModel { Id = contact.Id, Status = rows, Message = rows == 1 ? "Contact updated." : "Contact not found." };
        }

        public ResponseModel UpdateEmailFlagForContact(int ContactId)
        {
            // Flips the flag in one statement and returns its new value; when no row matches the
            // value is null, which is reported as status 0 with "Contact not found.".
            var flag = DbHelper.Scalar<bool?>("UPDATE CustomerContact SET IsEmail = NOT IsEmail WHERE Id = @ContactId RETURNING IsEmail", new { ContactId });
            return new ResponseModel { Id = ContactId, Status = flag.HasValue ? 1 : 0, Message = flag.HasValue ? (flag.Value ? "E-mail enabled." : "E-mail disabled.") : "Contact not found." };
        }
    }
}
