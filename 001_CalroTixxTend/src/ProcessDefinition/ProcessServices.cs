using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Net.NetworkInformation;
using CalroTix.xTend.Services;
using CalroTix.xTend;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.API;

namespace CalroTix.xTend.ProcessDefinition
{
    /// <summary>
    /// Namespace Dev note for meta data only.
    /// </summary>
    class NamespaceDoc
    {
    }

    /// <summary>
    /// Implements the IProcessServices service contract for the xTend Service
    /// </summary>
    public class ProcessServices : xTendServicesBase, IProcessServices
    {
        #region Methods

        #region Public
    
        /// <summary>
        /// Finds production processes for the given part number and assembly revision
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="partNumber">An assembly part number</param>
        /// <param name="assyRevision">The assembly revision</param>
        /// <param name="processRevision">The version of the process to search for</param>
        /// <returns>The requesting process</returns>
        /// <exception type="CalroTix.xTend.Exceptions.PartNumberNotFoundException">thrown if the assymbly part number isn't already registered in xTend</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessRevisionNotFoundException">thrown if the assembly revision isn't found</exception>
        public IEnumerable<Process> FindProductionProcesses(Guid sessionId, string partNumber, string assyRevision, string processRevision)
        {
            IEnumerable<Process> processes = null;

            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                processes = processServices.FindProductionProcesses(sessionId, partNumber, assyRevision, processRevision));

            return processes;
        }

        /// <summary>
        /// Retrieves the receiving process for a given receiving process name/ revision identified by the params.  Use extreme
        /// caution when naming receiving process names.  Pass "TQM*" as the parameter for processName to return all TQM*
        /// processes.  If the parameters cannot be supplied because of old interfaces, use setting "FindReceivingProcessNames"
        /// to get delimited names and versions of processes to search for
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="processName">THe name of the process or the names of the processes to find.  This parameter supports the * wildcard.</param>
        /// <param name="processRevision">The version of the process to search for</param>
        /// <returns>The requesting process</returns>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessRevisionNotFoundException">thrown if the process name does not exist</exception>
        public IEnumerable<Process> FindReceivingProcesses(Guid sessionId, string processName, string processRevision)
        {
            IEnumerable<Process> processes = null;

            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                processes = processServices.FindReceivingProcesses(sessionId, processName, processRevision));

            return processes;
        }

        /// <summary>
        /// Retrieves a process by it ID
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="processId">The ID of the process to retrieve</param>
        public Process GetProcess(Guid sessionId, Guid processId)
        {
            Process process = null;

            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                process = processServices.GetProcess(sessionId, processId));

            return process;
        }


        /// <summary>
        /// Returns the list of steps that belong to an operation. 
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="operationId">The ID of the Operation To return steps for</param>
        /// <param name="batchId">The ID of the Batch whose views to apply, if any</param>
        /// <returns>The steps in the operation. Null if the Operation did not contain steps</returns>
        public IEnumerable<Step> GetOperationSteps(Guid sessionId, Guid operationId, Guid? batchId)
        {
            IEnumerable<Step> steps = null;

            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                steps = processServices.GetOperationSteps(sessionId, operationId, batchId));

            return steps;
        }

        /// <summary>
        /// Modifies an operation's ERP identity field
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="operationId">The ID of the operation whose identity to modify</param>
        /// <param name="newIdentity">The name of the new identity field to use</param>
        /// <param name="newIdentityValue">The new value of the identity for the operation</param>
        /// <exception type="ArgumentNullException">Thrown if either of the identity parameters are null or empty</exception>
        /// <exception type="ProcessRevisionLockedException">Thrown when the owning process is not in 'use' when this method is invoked!</exception>
        /// <remarks>
        /// Use this method to change the identity of a task as well. Task and Operation objects are saved independently
        /// so both the parent process and the operation id are not required for Task objects
        /// </remarks>
        public void ModifyOperationERPIdentity(Guid sessionId, Guid operationId, string newIdentity, string newIdentityValue)
        {
            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                processServices.ModifyOperationERPIdentity(sessionId, operationId, newIdentity, newIdentityValue));
        }


        /// <summary>
        /// Gets the approval items associated with the specified process
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="processId">The ID of the process to get approvals for</param>
        /// <returns>List of approvals. Empty if none are found</returns>
        public IEnumerable<ApprovalItem> GetProcessApprovals(Guid sessionId, Guid processId)
        {
            IEnumerable<ApprovalItem> approvals = null;

            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                approvals = processServices.GetProcessApprovals(sessionId, processId));

            return approvals;
        }

        /// <summary>
        /// Gets the approval itesm assigned to the specified user or any of the groups the specified user belongs to
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="userName">The name of the user to get approvals for.</param>
        /// <returns>The list of matching Approval items. Empty if there are none</returns>
        public IEnumerable<ApprovalItem> GetPendingApprovals(Guid sessionId, string userName)
        {
            IEnumerable<ApprovalItem> approvals = null;

            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                approvals = processServices.GetPendingApprovals(sessionId, userName));

            return approvals;
        }


        /// <summary>
        /// Peforms the given action against the given approval item.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="approvalItemId">Approval item to act upon</param>
        /// <param name="userName">The user id performing the action</param>
        /// <param name="action">The action to perform on the approval item</param>
        /// <param name="comments">The comment to use if any</param>
        /// <exception type="CalroTix.xTend.Exceptions.ApprovalItemDoesNotExistException">Thrown if the provided approval item id is incorrect</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ApprovalActionNotAllowedException">Thrown if approval process with the action is not allowed in its current state</exception>
        /// <exception type="CalroTix.xTend.Exceptions.InsufficientUserPrivilegesException">Thrown if the user is not allowed to perform the action</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessApprovalStepRejectionRequiredCommentException">Thrown when the process step rejection requires a comment</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessApprovalProcessRejectionRequiredCommentException">Thrown when the process rejection requires a comment</exception>
        /// <remarks>
        /// A user group and user name are required
        /// </remarks>
        public void ExecuteApprovalItemAction(Guid sessionId, Guid approvalItemId, string userGroupName, string userName, ApprovalStatus action, string comments)
        {
            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                 processServices.ExecuteApprovalItemAction(sessionId, approvalItemId, userGroupName, userName, action, comments));
        }



        /// <summary>
        /// Performs the actions necessary to get all process approvals under way.  Will create and notify all process approvers that do not already have 
        /// an approval item generated.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="processId">The process to make sure all approval items are generated for and the appropriate approvers are notified as needed.</param>
        public void InitiateAllProcessApprovals(Guid sessionId, Guid processId)
        {
            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                 processServices.InitiateAllProcessApprovals(sessionId, processId));
        }

        /// <summary>
        /// Takes an existing process and releases it for Production. 
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="processId">The ID of the process to release</param>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessCannotBeReleasedException">Thrown if the process cannot be released (not fully approved, etc...)</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessDoesNotExistException">Thrown if the process doesn't exist</exception>
        /// <exception type="CalroTix.xTend.Exceptions.InsufficientUserPrivilegesException">Thrown if the user doesn't have Process release privileges</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessAlreadyReleasedException">Thrown if the process identified by processId is already released</exception>
        /// <remarks>
        /// To release the process, it must be in ApprovalState.Completed. The process must also have no more revisions in Work For Release or in Under Construction
        /// </remarks>
        public void ReleaseProcessForProduction(Guid sessionId, Guid processId)
        {
            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                 processServices.ReleaseProcessForProduction(sessionId, processId));
        }

        /// <summary>
        /// Sets a process revision status to under Construction for release. This action is performed if the process being modified is 
        /// a process being used on the line.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="processId">The ID of the process being modified</param>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessAlreadyUnderConstructionException">Thrown if the process is already under construction</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ProcessWorkForReleaseRequiredException">Thrown if the process isn't already in work for release status</exception>
        /// <remarks>
        /// This method first changes the process revision to work for release status then timestamps the modify date on the revision. Afteward, it changes
        /// the revision status to Under Construction.
        /// </remarks>
        public void SetProcessUnderConstruction(Guid sessionId, Guid processId)
        {
            ChannelFactoryHelper.UsingProcessServiceClient(processServices =>
                 processServices.SetProcessUnderConstruction(sessionId, processId));
        }


        #endregion Public

        #endregion Methods
    }
}
