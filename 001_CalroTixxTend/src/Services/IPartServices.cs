/*
 * Declares the WCF contract for part master data and related parties. It covers paged part
 * searches, part create, update and delete, part relationships including alternates with a
 * precedence, and part attribute values. It also manages manufacturers, vendors and customers,
 * which are created from a name and deleted by name. Customers also carry associated users and
 * groups, which can be added, removed selectively or all removed at once.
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
    public interface IPartServices
    {
        /// <summary>
        /// FindParts filters by three kind enums plus part number, revision and related-item
        /// strings, whereas GetInternalParts takes arrays of part numbers and revisions; both page
        /// their results with pageSize and pageNumber.
        /// </summary>
        [OperationContract]
        PagedSearchResults<PartBase> FindParts(Guid sessionId, PartKind partKind, RevisionKind revKind, AssemblyKind assyKind, string partNumber, string revision, string relatedItem, int pageSize, int pageNumber);

        [OperationContract]
        PagedSearchResults<InternalPart> GetInternalParts(Guid sessionId, RevisionKind revKind, AssemblyKind assyKind, string[] partNumbers, string[] revisions, int pageSize, int pageNumber);

        [OperationContract]
        PartBase CreatePart(Guid sessionId, PartBase newPart);

        [OperationContract]
        PartBase CreateOrUpdatePart(Guid sessionId, PartBase part);

        [OperationContract]
        PartBase UpdatePart(Guid sessionId, PartBase part);

        [OperationContract]
        void DeletePart(Guid sessionId, Guid partId);

        /// <summary>
        /// Relationship calls pass whole PartBase or InternalPart objects rather than Guids, so
        /// each call serializes both parts in full.
        /// </summary>
        [OperationContract]
        IEnumerable<PartBase> GetRelatedParts(Guid sessionId, PartBase parentPart, PartKind relatedTypes);

        [OperationContract]
        void CreatePartRelationship(Guid sessionId, PartBase parentPart, PartBase relatedPart);

        /// <summary>
        /// The contract puts no bound on precedence; any int value reaches the implementation.
        /// </summary>
        [OperationContract]
        void CreateAlternatePartRelationship(Guid sessionId, InternalPart parentPart, InternalPart relatedPart, int precedence);

        [OperationContract]
        void RemovePartRelationship(Guid sessionId, PartBase parentPart, PartBase relatedPart);

        /// <summary>
        /// Attribute definitions are fetched separately from a part's values, and
        /// RemovePartAttributeValue names the attribute by string instead of passing a
        /// PartAttributeValue.
        /// </summary>
        [OperationContract]
        IEnumerable<PartAttribute> GetPartAttributeDefinitions(Guid sessionID);

        [OperationContract]
        IEnumerable<PartAttributeValue> GetPartAttributes(Guid sessionId, InternalPart part);

        [OperationContract]
        void SetPartAttributeValue(Guid sessionId, InternalPart part, PartAttributeValue attributeValue);

        [OperationContract]
        void RemovePartAttributeValue(Guid sessionId, InternalPart part, string attributeName);

        [OperationContract]
        IEnumerable<Manufacturer> FindManufacturers(Guid sessionId, string searchCriteria);

        [OperationContract]
        Manufacturer CreateManufacturer(Guid sessionId, string newManufacturerName);

        [OperationContract]
        void UpdateManufacturer(Guid sessionId, Manufacturer manufacturer);

        [OperationContract]
        void DeleteManufacturer(Guid sessionId, string manufacturerName);

        [OperationContract]
        IEnumerable<Vendor> FindVendors(Guid sessionId, string searchCriteria);

        [OperationContract]
        Vendor CreateVendor(Guid sessionId, string newVendorName);

        [OperationContract]
        void UpdateVendor(Guid sessionId, Vendor vendor);

        [OperationContract]
        void DeleteVendor(Guid sessionId, string vendorName);

        [OperationContract]
        IEnumerable<Customer> FindCustomers(Guid sessionId, string searchCriteria);

        [OperationContract]
        Customer CreateCustomer(Guid sessionId, string newCustomerName);

        [OperationContract]
        void UpdateCustomer(Guid sessionId, Customer customer);

        [OperationContract]
        void DeleteCustomer(Guid sessionId, string customerName);

        /// <summary>
        /// If objects derived from UserBase are sent in this array, DataContractSerializer must
        /// know those types, or the message fails to serialize.
        /// </summary>
        [OperationContract]
        void AddAssociatedUsersAndGroupsToCustomer(Guid sessionId, string customerName, UserBase[] usersAndGroups);

        [OperationContract]
        void RemoveAllAssociatedUsersAndGroupsFromCustomer(Guid sessionId, string customerName);

        [OperationContract]
        void RemoveAssociatedUsersAndGroupsFromCustomer(Guid sessionId, string customerName, UserBase[] usersAndGroups);

    }
}
