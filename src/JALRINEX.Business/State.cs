/*
 * Lists states with their country name, and looks up and saves State rows through RefTable.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IState
    {
        IEnumerable<StateModel> GetStateList();
        IEnumerable<BaseLookup> GetStatesForLookup();
        ResponseModel Save(StateModel model);
    }

    public class State : IState
    {
        public IEnumerable<StateModel> GetStateList()
        {
            // The LEFT JOIN keeps states that have no matching country, and CountryName is null
            // for them.
            return DbHelper.Query<StateModel>("SELECT s.*, c.Name AS CountryName FROM State s LEFT JOIN Country c ON c.Id = s.CountryId ORDER BY s.Name");
        }

        public IEnumerable<BaseLookup> GetStatesForLookup()
        {
            return RefTable.Lookup<BaseLookup>("State", "Name");
        }

        public ResponseModel Save(StateModel model)
        {
            // CountryId is among the saved columns, so the state's country is set on every save.
            return RefTable.Save("State", "Code,Name,CountryId,IsActive", model.Id, model);
        }
    }
}
