/*
 * Declares the WCF contract for manufacturing processes. It finds production processes by part
 * number and revisions, or receiving processes by name. It reads a process and its operation
 * steps, and drives approvals: ApprovalItem objects from either approval query are acted on by
 * Guid with an ApprovalStatus action. Separate calls initiate all approvals, release a process for
 * production or set it under construction.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface IProcessServices
    {
        [OperationContract]
        IEnumerable<Process> FindProductionProcesses(Guid sessionId, string partNumber, string assyRevision, string processRevision);

        [OperationContract]
        IEnumerable<Process> FindReceivingProcesses(Guid sessionId, string processName, string processRevision);

        [OperationContract]
        Process GetProcess(Guid sessionId, Guid processId);

        /// <summary>
        /// batchId is nullable and may be sent as null.
        /// </summary>
        [OperationContract]
        IEnumerable<Step> GetOperationSteps(Guid sessionId, Guid operationId, Guid? batchId);

        [OperationContract]
        void ModifyOperationERPIdentity(Guid sessionId, Guid operationId, string newIdentity, string newIdentityValue);
        [OperationContract]
        IEnumerable<ApprovalItem> GetProcessApprovals(Guid sessionId, Guid processId);

        [OperationContract]
        IEnumerable<ApprovalItem> GetPendingApprovals(Guid sessionId, string userName);

        [OperationContract]
        void ExecuteApprovalItemAction(Guid sessionId, Guid approvalItemId, string userGroupName, string userName, ApprovalStatus action, string comments);

        [OperationContract]
        void InitiateAllProcessApprovals(Guid sessionId, Guid processId);

        [OperationContract]
        void ReleaseProcessForProduction(Guid sessionId, Guid processId);

        [OperationContract]
        void SetProcessUnderConstruction(Guid sessionId, Guid processId);

    }
}
