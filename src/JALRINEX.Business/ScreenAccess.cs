/*
 * Builds the menu tree from the Screen table, and reads and saves which screens a user may open.
 * Screens loads every screen once with the user's access flag. Tree then nests those rows by
 * ParentId, either pruned to accessible branches for the menu or whole for the access editor.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IScreenAccess
    {
        string GetFirstAccessMenu(string headerName, int userId);
        TreeViewItemModel GetMenuList(int userId);
        MenuAccessLiteModel GetScreenAccessbyUser(int userId);
        ResponseModel SetScreenAccess(List<int> screenIds, int userId);
    }

    /// <summary>
    /// Screens (menus) and the screens each user may open.
    /// </summary>
    public class ScreenAccess : IScreenAccess
    {
        private class ScreenRow : TreeViewItemModel
        {
            public int? ParentId { get; set; }
        }

        public string GetFirstAccessMenu(string headerName, int userId)
        {
            // The header name matches regardless of case, and the first accessible child by
            // SortOrder, then Id, supplies the Url.
            return DbHelper.Scalar<string>("select s.Url from Screen s join Screen h on h.Id = s.ParentId join ScreenAccess a on a.ScreenId = s.Id and a.UserId = @userId where lower(h.Name) = lower(@headerName) order by s.SortOrder, s.Id limit 1",
                new { headerName, userId });
        }

        public TreeViewItemModel GetMenuList(int userId)
        {
            return new TreeViewItemModel { Text = "Menu", Childs = Tree(Screens(userId), null, true) };
        }

        public MenuAccessLiteModel GetScreenAccessbyUser(int userId)
        {
            var rows = Screens(userId);
            return new MenuAccessLiteModel { UserId = userId, ScreenIds = rows.Where(r => r.IsChecked).Select(r => r.Id).ToList(), Childs = Tree(rows, null, false) };
        }

        public ResponseModel SetScreenAccess(List<int> screenIds, int userId)
        {
            // A null list is treated as empty, which removes all of the user's screen access.
            var param = new { Ids = screenIds ?? new List<int>(), userId };
            // Inside one transaction, rows not in the list are deleted first and missing ones are
            // inserted after. Only ids that exist in Screen are inserted, and rows already present
            // are kept, so a duplicate id in the list adds nothing.
            DbHelper.Transaction((c, t) =>
                c.Execute("delete from ScreenAccess where UserId = @userId and ScreenId <> all(@Ids)", param, t)
                + c.Execute("insert into ScreenAccess (UserId, ScreenId) select @userId, s.Id from Screen s where s.Id = any(@Ids) and not exists (select 1 from ScreenAccess a where a.UserId = @userId and a.ScreenId = s.Id)", param, t));
            return new ResponseModel { Id = userId, Status = (int)Status.Success, Message = "Screen access saved" };
        }

        private static List<ScreenRow> Screens(int userId)
        {
            return DbHelper.Query<ScreenRow>("select s.Id, s.ParentId, s.Name as Text, s.Url, a.Id is not null as IsChecked from Screen s left join ScreenAccess a on a.ScreenId = s.Id and a.UserId = @userId order by s.SortOrder, s.Id",
                new { userId });
        }

        private static List<TreeViewItemModel> Tree(List<ScreenRow> rows, int? parentId, bool accessibleOnly)
        {
            // Picks the rows whose ParentId equals parentId (null for the roots) and builds each
            // one's subtree before filtering. This lets pruning keep an unchecked header that has
            // an accessible child. The rows themselves are mutated.
            return rows.Where(r => r.ParentId == parentId)
                .Select(r => { r.Childs = Tree(rows, r.Id, accessibleOnly); return r; })
                .Where(r => !accessibleOnly || r.IsChecked || r.Childs.Count > 0)
                .Cast<TreeViewItemModel>().ToList();
        }
    }
}
