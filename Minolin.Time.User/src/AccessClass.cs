/*
 * Reads rights, templates and a person's granted rights through typed table adapters, and writes
 * templates inside transactions from UserClass.Transact. AddAccessTemplate and EditAccessTemplate
 * share Save: it rejects a duplicate name, writes the template row, inserts its detail rows,
 * applies the template, and logs the action, all in one transaction. RemoveAccessTemplate follows
 * the same pattern with a use check. Reads log failures and answer an empty list or null.
 */
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.User.UserDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.Time.User
{
    /// <summary>
    /// Rights templates: named sets of rights (Access) that operators are given together. A person
    /// holds the rights their template grants (UserAccess), which UserUtil.HasGrantAccess checks.
    /// </summary>
    public static class AccessClass
    {
        public static List<Access> GetAccesses()
        {
            try
            {
                return new AccessTableAdapter().GetAccesses().Select(n => new Access { AccessID = n.AccessID, AccessName = n.AccessName }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetAccesses :", exception);
                return new List<Access>();
            }
        }

        /// <summary>
        /// The templates the operator may give (all for roles 4 and 5, else their organization's).
        /// </summary>
        public static List<AccessTemplateInfo> GetAuthorizedAccessTemplate(int actorID)
        {
            try
            {
                // A null role ID is passed as 0.
                return new AccessTemplateTableAdapter().GetAuthorizedAccessTemplates(UserUtil.GetRoleIDByUserID(actorID) ?? 0, actorID).Select(n => new AccessTemplateInfo
                {
                    AccessTemplateID = n.AccessTemplateID,
                    AccessTemplateName = n.AccessTemplateName,
                    OrganizationID = n.OrganizationID,
                    Status = n.Status
                }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetAuthorizedAccessTemplate :", exception);
                return new List<AccessTemplateInfo>();
            }
        }

        /// <summary>
        /// Runs the same authorized-templates query as GetAuthorizedAccessTemplate, keeping only
        /// each ID and its holder count.
        /// </summary>
        public static List<AccessTemplateUserCount> GetAccessTemplateUserCounts(int actorID)
        {
            try
            {
                return new AccessTemplateTableAdapter().GetAuthorizedAccessTemplates(UserUtil.GetRoleIDByUserID(actorID) ?? 0, actorID)
                    .Select(n => new AccessTemplateUserCount { AccessTemplateID = n.AccessTemplateID, UserCount = n.UserCount }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetAccessTemplateUserCounts :", exception);
                return new List<AccessTemplateUserCount>();
            }
        }

        /// <summary>
        /// The template with every right, granted or not; null when there is none.
        /// </summary>
        public static AccessTemplate GetAccessTemplate(int accessTemplateID)
        {
            try
            {
                var row = new AccessTemplateTableAdapter().GetAccessTemplate(accessTemplateID).FirstOrDefault();
                if (row == null)
                    return null;
                // Details come from a second query by template ID; a null ParentID stays null.
                return new AccessTemplate
                {
                    AccessTemplateID = row.AccessTemplateID,
                    AccessTemplateName = row.AccessTemplateName,
                    OrganizationID = row.OrganizationID,
                    Status = row.Status,
                    Details = new AccessTableAdapter().GetTemplateAccesses(accessTemplateID).Select(n => new AccessTemplateDetail
                    {
                        AccessID = n.AccessID,
                        IsGranted = n.IsGranted,
                        ParentID = n.IsParentIDNull() ? (int?)null : n.ParentID
                    }).ToList()
                };
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetAccessTemplate :", exception);
                return null;
            }
        }

        /// <summary>
        /// Every right, granted when the person holds it; the built-in administrator (int.MinValue,
        /// who has no User row to hold rights) holds them all.
        /// </summary>
        public static List<UserAccessProfile> GetUserAccessProfile(int userID)
        {
            try
            {
                // For int.MinValue every right returned is granted, whatever the row says.
                return new AccessTableAdapter().GetUserAccesses(userID).Select(n => new UserAccessProfile { AccessID = n.AccessID, IsGranted = n.IsGranted || userID == int.MinValue }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetUserAccessProfile :", exception);
                return new List<UserAccessProfile>();
            }
        }

        public static Result AddAccessTemplate(AccessTemplate template, int actorID)
        {
            // The insert's return value serves as the new template ID; Save treats 0 as
            // ItemNotFound.
            return Save("AddAccessTemplate", template, actorID, LogAction.Insert, adapter =>
                adapter.InsertAccessTemplate(template.AccessTemplateName, template.OrganizationID, template.Status));
        }

        /// <summary>
        /// Saves the template and gives its people exactly the rights it now grants.
        /// </summary>
        public static Result EditAccessTemplate(AccessTemplate template, int actorID)
        {
            // An update touching no row maps to 0, which Save reports as ItemNotFound. Otherwise
            // Save goes on with the existing ID.
            return Save("EditAccessTemplate", template, actorID, LogAction.Update, adapter =>
                adapter.UpdateAccessTemplate(template.AccessTemplateName, template.OrganizationID, template.Status, template.AccessTemplateID) == 0 ? 0 : template.AccessTemplateID);
        }

        /// <summary>
        /// Removes a template nobody holds (NotRemovedDueToUsed otherwise).
        /// </summary>
        public static Result RemoveAccessTemplate(int accessTemplateID, int actorID)
        {
            return UserClass.Transact("RemoveAccessTemplate", Entity.AccessGroup, transaction =>
            {
                // On binds the adapter to the transaction, so the check and the delete run in it.
                var adapter = UserClass.On(new AccessTemplateTableAdapter(), transaction);
                var row = adapter.GetAccessTemplate(accessTemplateID).FirstOrDefault();
                if (row == null)
                    return new Result { ErrorType = ErrorType.ItemNotFound };
                // UserCount comes with the template row, so use is checked within the same
                // transaction.
                if (row.UserCount > 0)
                    return new Result { ErrorType = ErrorType.NotRemovedDueToUsed };
                adapter.DeleteAccessTemplate(accessTemplateID);
                // The log entry shares the transaction, so it is written only if the delete is.
                LogClass.AddLog(actorID, LogAction.Delete, Entity.AccessGroup, accessTemplateID, transaction);
                return new Result { IsSucceeded = true };
            });
        }

        private static Result Save(string name, AccessTemplate template, int actorID, LogAction action, Func<AccessTemplateTableAdapter, int> save)
        {
            return UserClass.Transact(name, Entity.AccessGroup, transaction =>
            {
                var adapter = UserClass.On(new AccessTemplateTableAdapter(), transaction);
                // The template's own ID is passed, so saving under its current name does not count
                // as a duplicate.
                if (adapter.GetDuplicateName(template.AccessTemplateName, template.AccessTemplateID) > 0)
                    return new Result { ErrorType = ErrorType.DuplicatedName };
                var templateID = save(adapter);
                if (templateID == 0)
                    return new Result { ErrorType = ErrorType.ItemNotFound };
                // Null Details inserts no detail rows.
                foreach (var detail in template.Details ?? new List<AccessTemplateDetail>())
                    adapter.InsertDetail(templateID, detail.AccessID, detail.IsGranted);
                // ApplyTemplate runs after the detail inserts so it sees the template's new
                // rights. It is called with null as its second argument.
                UserClass.On(new AccessTableAdapter(), transaction).ApplyTemplate(templateID, null);
                LogClass.AddLog(actorID, action, Entity.AccessGroup, templateID, transaction);
                // Value carries the template ID as text, for an add as well as an edit.
                return new Result { IsSucceeded = true, Value = templateID.ToString() };
            });
        }
    }
}
