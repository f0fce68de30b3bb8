/*
 * Lists every company type as Id and Name, sorted alphabetically by name, through a single
 * DbHelper query with no filter or paging.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICompanyType
    {
        IEnumerable<CompanyTypeModel> GetCompanyTypeList();
    }

    public class CompanyType : ICompanyType
    {
        public IEnumerable<CompanyTypeModel> GetCompanyTypeList()
        {
            return DbHelper.Query<CompanyTypeModel>("SELECT Id, Name FROM CompanyType ORDER BY Name");
        }
    }
}
