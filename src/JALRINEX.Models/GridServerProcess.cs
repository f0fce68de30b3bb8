/*
 * Defines the grid request shape that search models elsewhere extend: draw, start and length ints,
 * column and order lists, a search value and a report type, with the column, order and value parts
 * as small classes in a nested namespace.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class GridServerProcessingModel
    {
        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public List<GridServerProcess.SearchColumn> Columns { get; set; }
        public List<GridServerProcess.SearchOrder> Order { get; set; }
        public GridServerProcess.SearchValue Search { get; set; }
        public string reportType { get; set; }
    }
}

namespace JALRINEX.Models.GridServerProcess
{
    /// <summary>
    /// Memberless base type that the grid row models derive from.
    /// </summary>
    public class SearchDetail
    {
    }

    public class SearchColumn
    {
        public string Data { get; set; }
        public string Name { get; set; }
    }

    public class SearchOrder
    {
        public int Column { get; set; }
        public string Dir { get; set; }
    }

    public class SearchValue
    {
        public string Value { get; set; }
    }
}

namespace JALRINEX
{
    // The controllers name the grid request both as SearchRequest and as GridServerProcess.SearchRequest.
    public class SearchRequest : Models.GridServerProcessingModel
    {
    }
}

namespace JALRINEX.GridServerProcess
{
    /// <summary>
    /// Adds no members, so it binds the same fields as JALRINEX.SearchRequest and can be passed
    /// wherever that type or GridServerProcessingModel is expected.
    /// </summary>
    public class SearchRequest : JALRINEX.SearchRequest
    {
    }
}
