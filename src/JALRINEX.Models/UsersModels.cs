/*
 * Carries user-administration data with no logic: user and password records, client portal logins,
 * a menu tree for granting screen access, and the audit-trail search with its paged reply.
 * AuditTrailModel and AuditTrailListModel inherit GridServerProcessingModel and SearchDetail, so
 * they also expose whatever members those bases declare.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class UserLiteModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsActive { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int UserId { get; set; }
    }

    public class UserPasswordModel
    {
        public int Id { get; set; }
        public string Password { get; set; }
        public int UserId { get; set; }
    }

    public class ChangePasswordModel
    {
        public int UserId { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }

    public class ClientLoginModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string LoginName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool IsActive { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public int UserId { get; set; }
    }

    public class TreeViewItemModel
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
        public bool IsChecked { get; set; }
        /// <summary>
        /// A node holds child nodes of its own type, so the tree can nest to any depth; nothing
        /// here creates the list, so it is null until set.
        /// </summary>
        public List<TreeViewItemModel> Childs { get; set; }
    }

    public class MenuAccessLiteModel
    {
        public int UserId { get; set; }
        /// <summary>
        /// Carries the granted screens both as flat ids and as a checked tree; the class does not
        /// keep the two in step.
        /// </summary>
        public List<int> ScreenIds { get; set; }
        public List<TreeViewItemModel> Childs { get; set; }
    }

    public class ScreenAccessLiteModel
    {
        public int UserId { get; set; }
        public List<int> ScreenIds { get; set; }
    }

    public class AuditTrailModel : GridServerProcessingModel
    {
        public int Index { get; set; }
        public string SortBy { get; set; }
        public int? ScreenId { get; set; }
        public int? AuditHeaderId { get; set; }
        public string FieldName { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class AuditTrailListModel : SearchDetail
    {
        public int Id { get; set; }
        public string ScreenName { get; set; }
        public string EventName { get; set; }
        public int RecordId { get; set; }
        public string Action { get; set; }
        public string FieldName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string UserName { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Repeated on every row, so the total count of a filtered search can be read from any row
        /// of a page.
        /// </summary>
        public int TotalRows { get; set; }
    }

    public class AuditTrialResponseModel
    {
        public int Draw { get; set; }
        /// <summary>
        /// recordsTotal, recordsFiltered and data are lower-case while Draw is not, so a serializer
        /// that keeps names as written emits mixed casing.
        /// </summary>
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<AuditTrailListModel> data { get; set; }
    }
}
