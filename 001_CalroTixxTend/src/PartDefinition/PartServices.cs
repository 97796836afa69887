using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Net.NetworkInformation;
using CalroTix.xTend.Services;
using CalroTix.xTend;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.API;


namespace CalroTix.xTend.PartDefinition
{
    /// <summary>
    /// Namespace Dev note for meta data only.
    /// </summary>
    class NamespaceDoc
    {
    }

    /// <summary>
    /// Implements the IPartServices service contract for the xTend Service
    /// </summary>
    public class PartServices : xTendServicesBase, IPartServices
    {
        #region IPartServices Implementation

        /// <summary>
        /// Finds all Parts (InternalPart, ExternalPart, or SubPart) given a search criteria.  Parts method can return multiple page using the
        /// paging properties of pageSize and pageNumber
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="partKind">THe kind of part to return</param>
        /// <param name="revKind">The revision kind to return</param>
        /// <param name="partNumber">The part number to search for</param>
        /// <param name="revision">The revision level to search for</param>
        /// <param name="relatedItem">Related item to search for</param>
        /// <param name="pageSize">Size of pages to return</param>
        /// <param name="pageNumber">Page number to return</param>
        /// <returns>a list of PartBase objects</returns>
        public PagedSearchResults<PartBase> FindParts(Guid sessionId, PartKind partKind, RevisionKind revKind, AssemblyKind assyKind,  
                                     string partNumber, string revision, string relatedItem, int pageSize, int pageNumber)
        {
            PagedSearchResults<PartBase> result = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices => 
                 result = partServices.FindParts(sessionId, partKind, revKind, assyKind, partNumber, revision, relatedItem, pageSize, pageNumber));

            return result;
        }

        /// <summary>
        /// Finds given internal parts from a list of part numbers and revisions.  If a particular part/ revision is not found, a null PartBase is in that place in the return
        /// list.  Internal Part is the only legacy (pre-3.7.1) part available in global.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="revKind">Type of revisions to search</param>
        /// <param name="assyKind">Type of assemblies to search</param>
        /// <param name="partNumbers">List of part numbers for the given revisions</param>
        /// <param name="revisions">List of revisions for the given parts</param>
        /// <returns>The collection of InternalParts requested.  Any not found parts in the input criteria are null elements in the return list</returns>
        public PagedSearchResults<InternalPart> GetInternalParts(Guid sessionId, RevisionKind revKind, AssemblyKind assyKind, string[] partNumbers, string[] revisions, int pageSize, int pageNumber)
        {
            PagedSearchResults<InternalPart> result = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                 result = partServices.GetInternalParts(sessionId, revKind, assyKind, partNumbers, revisions, pageSize, pageNumber));

            return result;
        }

        /// <summary>
        /// Creates a part in the xTend database.  Either an InternalPart, ExternalPart, or SubPart may be passed as the newPart (sub classes of PartBase).  
        /// Fields that either not applicable to a part type or left blank are ignored.
        /// </summary>
        /// <remarks>
        /// A BomPart (partKind.BomPart) can be created with this method.  A new instance of ExternalPart should be created where the duns number is left blank.  
        /// It shoud be assigned to the manufacturer property of the BomPart.
        /// </remarks>
        /// <exception type="CalroTix.xTend.Exceptions.RevisionLevelLockedException | CalroTix.xTend.Exceptions.xTendException | CalroTix.xTend.Exceptions.SessionExpiredException | CalroTix.xTend.Exceptions.FiberInsufficientPrivilegesException | CalroTix.xTend.Exceptions.FiberNullableException | CalroTix.xTend.Exceptions.PartNumberNotFoundException ">
        /// Fiber Exceptions are thrown if
        /// - The part is not an BomPart or AssemblyPart update of a part in work for release is attempted
        /// - The part number passed is not found in the xTend system
        /// </exception>
        /// <param name="sessionId">The users session id</param>
        /// <param name="newPart">The part to create</param>
        /// <returns>The new part</returns>
        /// <remarks>
        /// If the manufacturer does not exist, a new manufacturer object is created.
        /// </remarks>
        public DataObjects.PartBase CreatePart(Guid sessionId, PartBase newPart)
        {
            PartBase returnPart = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                returnPart = partServices.CreatePart(sessionId, newPart));

            return returnPart;
        }

        /// <summary>
        /// Conditionally creates or updates a part. If the PartBase passed doesn't exist yet then it will be created, otherwise it is updated
        /// </summary>
        /// <remarks>
        /// This method essentially lets you 'Merge' a part into xTend without knowing if it already exists or not.
        /// The user Session must have ProductDesingManagement and DataLibraryManagement for creating private parts or GlobalDataLibraryManagement for creating public parts
        /// </remarks>
        /// <exception type="CalroTix.xTend.Exceptions.RevisionLevelLockedException | CalroTix.xTend.Exceptions.xTendException | CalroTix.xTend.Exceptions.SessionExpiredException | CalroTix.xTend.Exceptions.FiberInsufficientPrivilegesException | CalroTix.xTend.Exceptions.FiberNullableException | CalroTix.xTend.Exceptions.PartNumberNotFoundException ">
        /// Fiber Exceptions are thrown if
        /// - The part is not an BomPart or AssemblyPart update of a part in work for release is attempted
        /// - The part number passed is not found in the xTend system
        /// </exception>
        /// <param name="sessionId">The users session id</param>
        /// <param name="part">The part to create or update.  If the part number exists it the implementation will determine whether to create a new
        /// revision as in the case of a revision upgrade or to modify the 'in-work' part, where a new revision was not determined necessary</param>
        /// <returns>The created or updated part</returns>
        public PartBase CreateOrUpdatePart(Guid sessionId, PartBase part)
        {
            PartBase returnPart = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                returnPart = partServices.CreateOrUpdatePart(sessionId, part));

            return returnPart;
        }


        /// <summary>
        /// Updates an existing part.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="part">The part to update.  The part number and revision are used as keys into the database.  If part number is
        /// changing, an original part number must be supplied</param>
        /// <returns>the part updated.  Because of database generated casing part number could be changed in the returned value</returns>
        /// <exception type="CalroTix.xTend.Exceptions.RevisionLevelLockedException | CalroTix.xTend.Exceptions.xTendException | CalroTix.xTend.Exceptions.SessionExpiredException | CalroTix.xTend.Exceptions.FiberInsufficientPrivilegesException | CalroTix.xTend.Exceptions.FiberNullableException | CalroTix.xTend.Exceptions.PartNumberNotFoundException ">
        /// PartNumberNotFoundException is thrown when the passed DataObjects.PartBase.PartNumber is not already registered in the database
        /// </exception>
        /// <remarks>
        /// If the manufacturer does not exist, a new manufacturer object is created.
        /// </remarks>
        public PartBase UpdatePart(Guid sessionId, PartBase part)
        {
            PartBase returnPart = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                returnPart = partServices.UpdatePart(sessionId, part));

            return returnPart;
        }

        /// <summary>
        /// Deletes a part from the database
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="partId">ID of the part to delete</param>
        /// <exception type="CalroTix.xTend.Exceptions.RevisionLevelLockedException | CalroTix.xTend.Exceptions.PartRelatedException | CalroTix.xTend.Exceptions.SessionExpiredException | CalroTix.xTend.Exceptions.FiberInsufficientPrivilegesException | CalroTix.xTend.Exceptions.PartNumberNotFoundException">
        /// PartRelatedException is thrown if the part is used in any production BOM.  The latest revision of the parent must be part of a work-in-process revison.
        /// RevisionLevelLockedException is thrown if the part is in use by any released upper level assembly
        /// </exception>
        public void DeletePart(Guid sessionId, Guid partId)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                 partServices.DeletePart(sessionId, partId));
        }


        /// <summary>
        /// Finds all of the parts related to a given parent part
        /// </summary>
        /// <param name="parentPart">The parent part</param>
        /// <param name="relatedTypes">The type of parts related to the parent that should be returned</param>
        /// <returns>A collection of parts that are related to the parent part/revision and are of the type related types</returns>
        /// <exception type="CalroTix.xTend.Exceptions.PartNumberNotFoundException | CalroTix.xTend.Exceptions.SessionExpiredException">
        /// thrown if the parent part is not found in the xTend system
        /// </exception>
        public IEnumerable<PartBase> GetRelatedParts(Guid sessionId, PartBase parentPart, PartKind relatedTypes)
        {
            IEnumerable<PartBase> relatedParts = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                relatedParts = partServices.GetRelatedParts(sessionId, parentPart, relatedTypes));

            return relatedParts;
        }

        /// <summary>
        /// Establishes a relationship between a part and another part.
        /// </summary>
        /// <param name="parentPart">The parent part</param>
        /// <param name="relatedPart">The part or manufacturer that the part should be related (related part)</param>
        /// <exception type="CalroTix.xTend.Exceptions.RevisionLevelLockedException">thrown if the revisionlevel is not in work for release</exception>
        /// <exception type="CalroTix.xTend.Exceptions.PartNumberNotFoundException">thrown if the parent part is not found in the xTend system</exception>
        /// <exception type="CalroTix.xTend.Exceptions.UnknownFiberException">thrown if the partkind of the parent part is not an assembly</exception>
        public void CreatePartRelationship(Guid sessionId, PartBase parentPart, PartBase relatedPart)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.CreatePartRelationship(sessionId, parentPart, relatedPart));
        }

        /// <summary>
        /// Creates a substitution or alternate relationship between the parent part and the related (or substitute) part.  Use substitution to describe a relationship 
        /// where a substitution needs to be approved for use on a per-process basis.  Using alternates, the alternate relationships will be returned by default when searching
        /// for places where a part is used.  Substitutes encompass alternate relationships.  Ie.  Substitutes will exist alternates won't and alternates will exist if an alternate
        /// relationship was created (and not the reverse).
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="parentPart">The part in which the substitution relationship is being described]]</param>
        /// <param name="relatedPart">The 'substitute' or 'alternate' part to the parent part.  If this part doesn't exist then it is created.
        /// That is, if an assembly is being created as a substitute to another assembly, then pass sub-components of the substitute assembly.
        /// If this will eventually be a substitution, pass only the chief assembly part in relatedPart</param>
        /// <param name="precedence">-1 for no preference or an integer where the lower this number the higher precedence this part. Or primary alternatives have 0 or 1.  Secondaries have higher number for precedence</param>
        public void CreateAlternatePartRelationship(Guid sessionId, InternalPart parentPart, InternalPart relatedPart, int precedence)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.CreateAlternatePartRelationship(sessionId,  parentPart, relatedPart, precedence));
        }

        /// <summary>
        /// Removes any part relationship between a part and it's related part
        /// </summary>
        /// <param name="parentPart">The parent part</param>
        /// <param name="relatedPart">The part or manufacturer that the part should no longer be related</param>
        /// <exception type="CalroTix.xTend.Exceptions.RevisionLevelLockedException">thrown if the revisionlevel is not in work for release</exception>
        /// <exception type="CalroTix.xTend.Exceptions.PartNumberNotFoundException">thrown if the parent part is not found in the xTend system</exception>
        /// <exception type="CalroTix.xTend.Exceptions.UnknownFiberException">thrown if the partkind of the parent part is not an assembly</exception>
        public void RemovePartRelationship(Guid sessionId, PartBase parentPart, PartBase relatedPart)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.RemovePartRelationship(sessionId, parentPart, relatedPart));
        }


        /// <summary>
        /// Gets a list of all user defined attribute prompt definitions.
        /// </summary>
        public IEnumerable<PartAttribute> GetPartAttributeDefinitions(Guid sessionId)
        {
            IEnumerable<PartAttribute> attributes = null;
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                attributes = partServices.GetPartAttributeDefinitions(sessionId));

            return attributes;
        }


        /// <summary>
        /// Gets a list of all user defined attribute prompt definitions for a given part.
        /// </summary>
        public IEnumerable<PartAttributeValue> GetPartAttributes(Guid sessionId, InternalPart part)
        {
            IEnumerable<PartAttributeValue> attributes = null;
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                attributes = partServices.GetPartAttributes(sessionId, part));

            return attributes;
        }

        /// <summary>
        /// Updates a user defined attribute value.  If the attribute value doesn't exist yt it will be created automatically.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="part">The part that the attribute value is for</param>
        /// <param name="attributeValue">The attribute value to update</param>
        public void SetPartAttributeValue(Guid sessionId, InternalPart part, PartAttributeValue attributeValue)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.SetPartAttributeValue(sessionId, part, attributeValue));
        }

        /// <summary>
        /// Removes a user defined attribute value for a part
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="part">The part that should have the given attribute value removed</param>
        /// <param name="attributeName">The name of the attribute to remove</param>
        public void RemovePartAttributeValue(Guid sessionId, InternalPart part, string attributeName)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.RemovePartAttributeValue(sessionId, part, attributeName));
        }


        /// <summary>
        /// Returns a list of Manufacturers with names that contain the searchCriteria supplied.  This method supports the wildcard * characters. 
        /// 'INT*' would return all manufacturers that start with INT.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="searchCriteria">Search criteria which will match all fields of the Manufacturer.  If searchString is not composed of just '*' or '?', FindParts
        /// will add '%' to the beginning and end of each search token and use a like clause</param>
        /// <returns>A list of Manufacturers that match the search criteria</returns>
        public IEnumerable<Manufacturer> FindManufacturers(Guid sessionId, string searchCriteria)
        {
            IEnumerable<Manufacturer> manufacturers = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                manufacturers = partServices.FindManufacturers(sessionId, searchCriteria));

            return manufacturers;
        }


        /// <summary>
        /// Creates a new manufacturer record in the xTend database
        /// </summary>
        /// <returns>The created manfacturer object. This object will have its ManufacturerID set properly if it is created successfullly</returns>
        /// <exception type="CalroTix.xTend.Exceptions.ManufacturerExistsException">if the manufacturerID exists already</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ManufacturerIdRequiredException">if the manufacturerID is null or empty string</exception>
        public Manufacturer CreateManufacturer(Guid sessionId, string newManufacturerName)
        {
            Manufacturer manufacturer = null;
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                manufacturer = partServices.CreateManufacturer(sessionId, newManufacturerName));

            return manufacturer;
        }

        /// <summary>
        /// Updates the manufacturer given the new manufacturer.  Not all of the entries in PartServices.Manufacturer have to be filled.
        /// </summary>
        /// <exception type="CalroTix.xTend.Exceptions.ManufacturerIdRequiredException">thrown is manufacturer is null or manufacturer.Id is null or empty</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ManufacturerDoesNotExistException">thrown if the manufacturer does not exist in the database</exception>
        public void UpdateManufacturer(Guid sessionId, Manufacturer manufacturer)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.UpdateManufacturer(sessionId, manufacturer));
        }

        /// <summary>
        /// Deletes the manufacturer if it exists.  Does not return if the operation was successful or not
        /// </summary>
        /// <exception type="CalroTix.xTend.Exceptions.ManufacturerIdRequiredException">thrown if manufacturerID is null or empty</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ManufacturerDoesNotExistException">thrown if the manufacturer does not exist in the database</exception>
        /// <exception type="CalroTix.xTend.Exceptions.ManufacturerInUseException">thrown if the manufacurer is related to an external part</exception>
        public void DeleteManufacturer(Guid sessionId, string manufacturerName)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.DeleteManufacturer(sessionId, manufacturerName));
        }

        #region Vendors, Customers and Users and Groups

        /// <summary>
        /// Returns a list of vendors with names that contain the searchCriteria supplied.  This method supports the wildcard * characters, NOT case sensitive. 
        /// '*acme*' would return all vendors with acme somewhere in the string.  If searchString is not composed of just '*' or '?', FindParts
        /// will add an '*' to the beginning and end of the search string.   * matches any number of characters
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="searchCriteria">Search criteria which will match all fields of the Specified Manufacturer</param>
        /// <returns>A list of Vendors that match the search criteria</returns>
        public IEnumerable<Vendor> FindVendors(Guid sessionId, string searchCriteria)
        {
            IEnumerable<Vendor> vendors = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                vendors = partServices.FindVendors(sessionId, searchCriteria));

            return vendors;
        }


        /// <summary>
        /// Creates a new vendor record in the xTend database
        /// </summary>
        /// <returns>The created vendor object. This object will have its ID set if the vendor was created successfullly</returns>
        /// <exception type="CalroTix.xTend.Exceptions.VendorExistsException">if the manufacturerID exists already</exception>
        /// <exception type="CalroTix.xTend.Exceptions.VendorIdRequiredException">if the vendorID is null or empty string</exception>
        public Vendor CreateVendor(Guid sessionId, string newVendorName)
        {
            Vendor vendor = null;
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                vendor = partServices.CreateVendor(sessionId, newVendorName));

            return vendor;
        }

        /// <summary>
        /// Updates the vendor given the new vendor.  Not all of the entries in PartServices.Manufacturer have to be filled.
        /// </summary>
        /// <exception type="CalroTix.xTend.Exceptions.VendorIdRequiredException">thrown is manufacturer is null or manufacturer.Id is null or empty</exception>
        /// <exception type="CalroTix.xTend.Exceptions.VendorDoesNotExistException">thrown if the erxists in the database</exception>
        public void UpdateVendor(Guid sessionId, Vendor vendor)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.UpdateVendor(sessionId, vendor));
        }

        /// <summary>
        /// Deletes the vendor if it exists.  Does not return if the operation was successful or not
        /// </summary>
        /// <exception type="CalroTix.xTend.Exceptions.VendorIdRequiredException">thrown if manufacturerID is null or empty</exception>
        /// <exception type="CalroTix.xTend.Exceptions.VendorDoesNotExistException">thrown if the vendor does not exist in the database</exception>
        /// <exception type="CalroTix.xTend.Exceptions.VendorInUseException">thrown if the manufacurer is related to an internal part</exception>
        public void DeleteVendor(Guid sessionId, string vendorName)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.DeleteVendor(sessionId, vendorName));
        }


        /// <summary>
        /// Returns a list of customers with names that contain the searchCriteria supplied.  This method supports the wildcard * characters, NOT case sensitive. 
        /// '*Acme' would return all customers with acme anywhere in the string.  If searchString is not composed of just '*' or '?', FindCustomers
        /// will add an '*' to the beginning and end of the search string.  * matches any number of characters
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="searchCriteria">Search criteria which will match all fields of the Specified Manufacturer.  *CriteriaString*</param>
        /// <returns>A list of Customers that match the search criteria</returns>
        public IEnumerable<Customer> FindCustomers(Guid sessionId, string searchCriteria)
        {
            IEnumerable<Customer> customers = null;

            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                customers = partServices.FindCustomers(sessionId, searchCriteria));

            return customers;
        }


        /// <summary>
        /// Creates a new customer record in the xTend database
        /// </summary>
        /// <returns>The created customer object. This object will have its ID set if the vendor was created successfullly</returns>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerExistsException">if the customerID exists already</exception>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerIdRequiredException">if the customerID is null or empty string</exception>
        public Customer CreateCustomer(Guid sessionId, string newCustomerName)
        {
            Customer customer = null;
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                customer = partServices.CreateCustomer(sessionId, newCustomerName));

            return customer;
        }

        /// <summary>
        /// Updates the customer given the new customer.  Not all of the entries in PartServices.Manufacturer have to be filled.
        /// </summary>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerIdRequiredException">thrown is manufacturer is null or manufacturer.Id is null or empty</exception>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerDoesNotExistException">thrown if the database</exception>
        public void UpdateCustomer(Guid sessionId, Customer customer)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.UpdateCustomer(sessionId, customer));
        }

        /// <summary>
        /// Deletes the customer if it exists.  Does not return if the operation was successful or not
        /// </summary>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerIdRequiredException">thrown if manufacturerID is null or empty</exception>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerDoesNotExistException">thrown if the Customer does not exist in the database</exception>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerInUseException">thrown if the manufacurer is related to an internal part</exception>
        public void DeleteCustomer(Guid sessionId, string customerName)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.DeleteCustomer(sessionId, customerName));
        }

        /// <summary>
        /// Associates specified users/groups with the given customer. Does not create users if they don't already exist.  Mixing of usernames and group names is allowed.
        /// </summary>
        /// <exception type="CalroTix.xTend.Exceptions.UserGroupNotFoundException">is thrown when the a UserGroup is attempted for association with the customer</exception>
        /// <exception type="CalroTix.xTend.Exceptions.UserNotFoundException">is thrown when a user is attempted for association with the customer</exception>
        public void AddAssociatedUsersAndGroupsToCustomer(Guid sessionId, string customerName, UserBase[] usersAndGroups)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.AddAssociatedUsersAndGroupsToCustomer(sessionId, customerName, usersAndGroups));
        }


        /// <summary>
        /// Removes all customer to user/group associations for the given customer.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="customerName">The name of the customer to remove associations for</param>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerDoesNotExistException">is thrown when the supplied customer name does not match any existing customer</exception>
        public void RemoveAllAssociatedUsersAndGroupsFromCustomer(Guid sessionId, string customerName)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.RemoveAllAssociatedUsersAndGroupsFromCustomer(sessionId, customerName));
        }


        /// <summary>
        /// Removes some customer to user/group associations for the given customer.  This method will disregard any users/groups that aren't already associated with the customer.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="customerName">The name of the customer to remove associations for</param>
        /// <exception type="CalroTix.xTend.Exceptions.CustomerDoesNotExistException">is thrown when the supplied customer name does not match any existing customer</exception>
        public void RemoveAssociatedUsersAndGroupsFromCustomer(Guid sessionId, string customerName, UserBase[] usersAndGroups)
        {
            ChannelFactoryHelper.UsingPartServiceClient(partServices =>
                partServices.RemoveAssociatedUsersAndGroupsFromCustomer(sessionId, customerName, usersAndGroups));
        }

        #endregion Vendors, Customers and Users and Groups

    #endregion
    }
}
