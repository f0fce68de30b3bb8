/*
 * Lists, looks up and saves ShippingCarrier reference rows. The lookup and the save go through
 * RefTable, and both the list and the lookup use Name.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IShippingCarrier
    {
        IEnumerable<ShippingCarrierModel> GetShippingCarrierList();
        IEnumerable<BaseLookup> GetShippingCarrierListForLookup();
        ResponseModel Save(ShippingCarrierModel model);
    }

    public class ShippingCarrier : IShippingCarrier
    {
        public IEnumerable<ShippingCarrierModel> GetShippingCarrierList()
        {
            return DbHelper.Query<ShippingCarrierModel>("SELECT * FROM ShippingCarrier ORDER BY Name");
        }

        public IEnumerable<BaseLookup> GetShippingCarrierListForLookup()
        {
            return RefTable.Lookup<BaseLookup>("ShippingCarrier", "Name");
        }

        public ResponseModel Save(ShippingCarrierModel model)
        {
            // The column list passed to RefTable.Save names Code, Name and IsActive. A model
            // property left out of this list is not part of the save request.
            return RefTable.Save("ShippingCarrier", "Code,Name,IsActive", model.Id, model);
        }
    }
}
