/*
 * Runs each xTend client service class through a scenario of its own against a server shared
 * through an xUnit collection fixture. Every call passes the Guid returned by the fixture's
 * Connect. The tests rely on names the server already knows, such as the PCB-100 assembly with its
 * SMT and Pack operations, RES-10K, Main stock and SMT line. Each scenario uses its own item UIDs
 * and batch names, reads back what it changed, and ends with error cases wrapped in Fails. Fails,
 * Login and Password are imported statically from XTendServerFixture.
 */
using System;
using System.Linq;
using System.Text;
using CalroTix.xTend;
using CalroTix.xTend.Analytics;
using CalroTix.xTend.Configuration;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.FactoryResources;
using CalroTix.xTend.Logistics;
using CalroTix.xTend.Messaging;
using CalroTix.xTend.PartDefinition;
using CalroTix.xTend.ProcessDefinition;
using CalroTix.xTend.Production;
using Xunit;
using static CalroTixxTend.Tests.XTendServerFixture;

namespace CalroTixxTend.Tests
{
    /// <summary>Each client facade of 001 doing its job for a connected caller, through the xTend server stand-in.</summary>
    [Collection(XTendServerCollection.Name)]
    public class FacadeTests
    {
        /// <summary>
        /// Guid returned by Connect, obtained again for every test because xUnit builds a new
        /// instance per test. It is the first argument of every service call.
        /// </summary>
        readonly Guid s;
        /// <summary>
        /// One ItemServices object is shared by the helpers and the tests of this instance.
        /// </summary>
        readonly ItemServices items = new ItemServices();

        public FacadeTests(XTendServerFixture server)
        {
            s = server.Connect();
        }

        /// <summary>
        /// Creates an item classified as Part. Later tests use the Id of the item returned here.
        /// </summary>
        Item NewItem(string uid, string part, double quantity)
        {
            return items.CreateItem(s, new Item { UID = uid, PartNumber = part, Quantity = quantity, Classification = ItemClassification.Part });
        }

        /// <summary>
        /// Looks up the PCB-100 process again on every call, so changes made on the server are
        /// seen. Single throws unless exactly one process matches.
        /// </summary>
        Process Process()
        {
            return new ProcessServices().FindProductionProcesses(s, "PCB-100", "A", "1").Single();
        }

        Operation Op(string name)
        {
            // OfType keeps only the Operation entries of the flow, and Single then requires
            // exactly one with this name.
            return Process().PrimaryProcessFlow.Operations.OfType<Operation>().Single(o => o.Name == name);
        }

        Batch NewBatch(string name)
        {
            // Every batch made here has quantity 5 and points at the PCB-100 process and at the
            // first PCB-100 revision A part the search returns.
            return new BatchServices().CreateBatch(s, new Batch { Name = name, Quantity = 5, ProcessId = Process().Id,
                AssemblyId = new PartServices().FindParts(s, PartKind.Internal, RevisionKind.AllRevisions, AssemblyKind.All, "PCB-100", "A", null, 0, 1).Results[0].Id });
        }

        [Fact]
        public void UserSecurity()
        {
            var security = new UserSecurityServices();
            var user = security.CreateUser(s, new User { UserName = "ann", FirstName = "Ann" });
            security.CreateUserGroup(s, new UserGroup { UserGroupName = "Inspectors" });
            security.AddUserToGroup(s, "Inspectors", "ann");
            Assert.Equal(user.Id, security.GetUserGroup(s, "Inspectors").GroupMembers.Single().Id);
            security.CreateRole(s, new Role { Name = "Editor" });
            // Of all permissions, only those in the Parts category are granted, and the role is
            // then expected to hold just Parts.Edit.
            security.AddPermissionsToRole(s, "Editor", security.GetAllPermissions(s).Where(p => p.PermissionCategory == "Parts"));
            Assert.Equal(new[] { "Parts.Edit" }, security.GetRolePermissions(s, "Editor").Select(p => p.Name));
            // All certifications are granted, and exactly one, Soldering, is expected back.
            security.AddUserCertifications(s, "ann", security.GetAllCertifications(s));
            Assert.Equal("Soldering", security.GetUserCertifications(s, "ann").Single().CertificationName);
            // The fixture's own Login and Password validate, while appending one character makes
            // validation fail.
            Assert.True(security.ValidateUserPassword(s, Login, Password));
            Assert.False(security.ValidateUserPassword(s, Login, Password + "x"));
            security.DeleteUser(s, "ann");
            // Once the user is deleted, the lookup raises xTendException.
            Fails<xTendException>(() => security.GetUser(s, "ann"));
            Fails<UserGroupNotFoundException>(() => security.DeleteUserGroup(s, "Nobody"));
        }

        [Fact]
        public void Resources()
        {
            var resources = new ResourceServices();
            Assert.Contains("Plant 1", resources.GetAllFactories(s).Select(f => f.Name));
            // Cast to Stock so that Priority can be read and changed.
            var stock = (Stock)resources.FindResource(s, "Main stock", FactoryResourceType.Stock);
            stock.Priority = 7;
            resources.UpdateStock(s, stock);
            // Stock and Line are combined as flags, and a single resource is expected for the
            // pair, read back with the new priority.
            Assert.Equal(7, ((Stock)resources.GetResourcesOfType(s, FactoryResourceType.Stock | FactoryResourceType.Line).Single()).Priority);
            resources.DefineStockLocations(s, stock.Id, new[] { new StockLocation { Name = "Shelf A", StockCode = "A-1" }, new StockLocation { Name = "Shelf B", StockCode = "B-1" } });
            var shelves = resources.GetStockLocations(s, stock.Id).ToList();
            // Codes are sorted before comparing, so the order the server returns them in does not
            // matter.
            Assert.Equal(new[] { "A-1", "B-1" }, shelves.Select(l => l.StockCode).OrderBy(c => c));
            resources.DeleteStockLocations(s, shelves.Where(l => l.StockCode == "A-1").ToArray());
            Assert.Equal("B-1", resources.GetStockLocations(s, stock.Id).Single().StockCode);
            // Main stock exists, but not as a Workstation, so the typed lookup fails.
            Fails<xTendException>(() => resources.FindResource(s, "Main stock", FactoryResourceType.Workstation));
        }

        [Fact]
        public void Items()
        {
            var reel = NewItem("REEL-1", "CAP-1", 100);
            Assert.Equal(reel.Id, items.GetItem(s, "REEL-1").Id);
            reel.LotNumber = "LOT-77";
            items.UpdateItem(s, reel);
            var byLot = new[] { new ItemSearchCriteria { SearchFieldName = ItemSearchFieldNames.LotNumber, SearchValue = "LOT-77" } };
            // The lot search finds the one reel that carries LOT-77 at this point.
            Assert.Equal("REEL-1", items.FindItems(s, byLot, null, 10, 1).Results.Single().UID);
            items.CreateItem(s, new Item { UID = "REEL-2", PartNumber = "CAP-1", Quantity = 400, LotNumber = "LOT-77", Classification = ItemClassification.Part });
            // Both reels now share LOT-77. Sorted by quantity descending they are REEL-2 (400)
            // then REEL-1 (100), so arguments 1, 2 (page size 1, page 2) yield REEL-1.
            Assert.Equal("REEL-1", items.FindItems(s, byLot, new[] { new ItemSortDirective { FieldName = ItemSortFieldNames.Quantity, SortMode = SortMode.DESC } }, 1, 2).Results.Single().UID);
            // 100 minus the 30 consumed leaves 70. Splitting off 20 leaves 50 on the reel and 20
            // on the new item, whose UID comes from the split result.
            items.ConsumeItem(s, reel.Id, 30, null);
            var part = items.SplitItem(s, reel.Id, 20);
            Assert.Equal(new[] { 50.0, 20.0 }, new[] { items.GetItemById(s, reel.Id).Quantity, items.GetItem(s, part.UID).Quantity });
            items.SpliceItem(s, reel.Id, part.Id);
            // Splicing puts the 20 back: 50 + 20 = 70.
            Assert.Equal(70, items.GetItemById(s, reel.Id).Quantity);
            items.BlockItem(s, reel.Id);
            Assert.Equal(ItemStatus.OnHold, items.GetItemById(s, reel.Id).Status);
            // The reel holds 70 and is on hold, and consuming 71 raises QuantityException.
            Fails<QuantityException>(() => items.ConsumeItem(s, reel.Id, 71, null));
            items.DeleteItem(s, reel.Id);
            Fails<ItemException>(() => items.GetItemById(s, reel.Id));
        }

        [Fact]
        public void Kitting()
        {
            var kitting = new KittingServices();
            var reel = NewItem("KIT-R1", "KIT-P", 500);
            var batch = NewBatch("Kit batch");
            var list = new PickingList();
            list.Items.Add(new PickingListItem { KitGroup = "K1", PartNumber = "KIT-P", Quantity = 200 });
            // The picking list asks for 200 of KIT-P in kit group K1. The 500-piece KIT-R1 reel is
            // the item the reservation is expected to choose.
            kitting.SetBatchPickingList(s, batch.Id, list);
            Assert.Equal(200, kitting.GetBatchPickingList(s, batch.Id).Items.Single().Quantity);
            // Reserving yields exactly one order with one line and marks the reel as reserved.
            var order = kitting.ReserveMaterialsForBatch(s, batch.Id, false, DateTime.Now).Single();
            var line = order.Items.Single();
            Assert.Equal("KIT-R1", line.UID);
            Assert.True(items.GetItem(s, "KIT-R1").IsReserved);
            // Picking takes the order line's Id and the reel UID, after which the item is listed
            // under group K1.
            kitting.PickItem(s, line.Id, "KIT-R1");
            Assert.Equal(reel.Id, kitting.GetPickedItems(s, batch.Id, "K1").Single().ItemId);
            // A second reservation for the same batch raises ReservationException.
            Fails<ReservationException>(() => kitting.ReserveMaterialsForBatch(s, batch.Id, false, DateTime.Now));
        }

        [Fact]
        public void Receiving()
        {
            var receiving = new ReceivingServices();
            var material = new ReceivedMaterial { ReceivingNumber = "GR-1", InternalPartNumber = "RES-10K", QuantityReceived = 300, Vendor = "Acme" };
            receiving.ReceiveMatierials(s, material);
            // The batch returned by the second receipt of the same GR-1 material holds 300 + 300 =
            // 600 and carries the receiving number as its name.
            var batch = receiving.ReceiveMatierials(s, material);
            Assert.Equal(new object[] { "GR-1", 600, "RES-10K", BatchType.Receiving }, new object[] { batch.Name, batch.Quantity, batch.ReceivingPartNumber, batch.BatchType });
            material.InternalPartNumber = "NOPE";
            // An internal part number the server does not know raises ReceivingException.
            Fails<ReceivingException>(() => receiving.ReceiveMatierials(s, material));
        }

        [Fact]
        public void Alarms()
        {
            NewItem("ALARM-1", "RES-10K", 1);
            var alarms = new AlarmServices();
            alarms.RunAlarmReaction(s, "Hold line", "Solder bridge", "ALARM-1");
            // The reaction needs an existing item UID, and ALARM-2 was never created.
            Fails<ItemException>(() => alarms.RunAlarmReaction(s, "Hold line", "Solder bridge", "ALARM-2"));
            // An unknown batch Id, passed by name, raises BatchNotFoundException even though the
            // item UID is valid.
            Fails<BatchNotFoundException>(() => alarms.RunAlarmReaction(s, "Hold line", "Solder bridge", "ALARM-1", batchId: Guid.NewGuid()));
        }

        [Fact]
        public void Reporting()
        {
            var reporting = new ReportingServices();
            NewItem("REP-1", "RES-10K", 5);
            var template = reporting.GetDataTemplate(s, "Stock report");
            // Restricts the Item data source to UID REP-1, so exactly one row comes back.
            var byUid = new ParameterValue { DataSourceId = "Item", ParameterId = "UID" };
            byUid.Values.Add("REP-1");
            var table = reporting.RunDataSource(s, template.Id, "Item", new[] { byUid });
            Assert.Equal("RES-10K", Assert.Single(table.Rows.Cast<System.Data.DataRow>())["PartNumber"]);
            // The CSV report contains the item row as REP-1,RES-10K.
            var report = reporting.RunReport(s, template.Id, template.Reports.Single().Id, ReportFormat.CSV, new[] { byUid }, 0, 0);
            Assert.Contains("REP-1,RES-10K", Encoding.UTF8.GetString(report.FileData));
            // Asking for PDF with no parameters raises InvalidParameterException.
            Fails<InvalidParameterException>(() => reporting.RunReport(s, template.Id, template.Reports.Single().Id, ReportFormat.PDF, null, 0, 0));
        }

        [Fact]
        public void Parts()
        {
            var parts = new PartServices();
            // The created part is cast back to InternalPart so it can be edited and updated.
            var board = (InternalPart)parts.CreatePart(s, new InternalPart { PartNumber = "PRT-1", Revision = "B", Description = "Board" });
            board.Description = "Main board";
            parts.UpdatePart(s, board);
            var resistor = (InternalPart)parts.FindParts(s, PartKind.Internal, RevisionKind.AllRevisions, AssemblyKind.All, "RES-10K", null, null, 0, 1).Results.Single();
            parts.SetPartAttributeValue(s, board, new PartAttributeValue { Name = "Tolerance", NominalValue = 1 });
            // Both parts get a Tolerance value, yet the board still lists only its own value of 1.
            parts.SetPartAttributeValue(s, resistor, new PartAttributeValue { Name = "Tolerance", NominalValue = 10 });
            Assert.Equal(1, parts.GetPartAttributes(s, board).Single().NominalValue);
            // Looking up by part number and revision returns the updated description.
            Assert.Equal("Main board", parts.GetInternalParts(s, RevisionKind.AllRevisions, AssemblyKind.All, new[] { "PRT-1" }, new[] { "B" }, 10, 1).Results.Single().Description);
            var maker = parts.CreateManufacturer(s, "Maker Inc");
            var makerPart = parts.CreatePart(s, new ManufacturerPart { PartNumber = "MK-9", Manufacturer = maker });
            parts.CreatePartRelationship(s, board, makerPart);
            Assert.Equal("MK-9", parts.GetRelatedParts(s, board, PartKind.Manufacturer).Single().PartNumber);
            // The only link is to a manufacturer part, so a Vendor lookup is empty.
            Assert.Empty(parts.GetRelatedParts(s, board, PartKind.Vendor));
            parts.DeleteManufacturer(s, "Maker Inc");
            // After the manufacturer is deleted, the wildcard search Maker* finds nothing.
            Assert.Empty(parts.FindManufacturers(s, "Maker*"));
            parts.DeletePart(s, board.Id);
            Assert.Empty(parts.FindParts(s, PartKind.Internal, RevisionKind.AllRevisions, AssemblyKind.All, "PRT-1", null, null, 10, 1).Results);
            // Deleting a vendor that does not exist raises VendorDoesNotExistsException.
            Fails<VendorDoesNotExistsException>(() => parts.DeleteVendor(s, "Nobody"));
        }

        [Fact]
        public void ProductDesign()
        {
            var design = new ProductDesignServices();
            var part = new PartServices().CreatePart(s, new InternalPart { PartNumber = "DSN-1" });
            // File data is sent as Base64 text. The name goes on the FileItem that a new
            // FileContent already holds.
            var gerber = new FileContent { Base64FileData = Convert.ToBase64String(Encoding.ASCII.GetBytes("G04 top copper*")) };
            gerber.FileItem.Name = "Top copper";
            design.ImportDesignFiles(s, part.Id, new[] { gerber });
            var file = design.GetDesignFiles(s, part.Id).Single();
            Assert.Equal("Top copper", file.Name);
            // Decoding the stored content gives back the original text.
            Assert.Equal("G04 top copper*", Encoding.ASCII.GetString(design.GetDesignFileContent(s, file.Id).FileData));
            var board = new PartServices().FindParts(s, PartKind.Internal, RevisionKind.AllRevisions, AssemblyKind.All, "PCB-100", null, null, 0, 1).Results.Single();
            // The PCB-100 board is expected to carry two circuits.
            Assert.Equal(2, design.GetECAD(s, board.Id).Circuits.Count());
            // DSN-1 only has an imported file, and GetECAD on it raises xTendException.
            Fails<xTendException>(() => design.GetECAD(s, part.Id));
        }

        [Fact]
        public void Boms()
        {
            var boms = new BOMServices();
            var parts = new PartServices();
            var assembly = parts.CreatePart(s, new InternalPart { PartNumber = "ASY-1", Revision = "C" });
            var resistor = (InternalPart)parts.FindParts(s, PartKind.Internal, RevisionKind.AllRevisions, AssemblyKind.All, "RES-10K", null, null, 0, 1).Results.Single();
            var bom = new BOM();
            bom.LineItems.Add(new BOMLineItem { ItemNumber = "1", Part = resistor, Quantity = 2, References = "R1,R2" });
            // A BOM with the two R1,R2 resistors is imported and published for ASY-1 revision C,
            // then read back by part number and revision.
            Assert.Equal(BOMOperationResultCode.Success, boms.ImportAndPublishBOM(s, assembly.Id, bom).ResultCode);
            Assert.Equal("R1,R2", boms.GetBOMByPartNumber(s, "ASY-1", "C").LineItems.Single().References);
            // Adds a line whose part number the server does not know.
            bom.LineItems.Add(new BOMLineItem { ItemNumber = "2", Part = new InternalPart { PartNumber = "UNKNOWN" }, Quantity = 1 });
            var result = boms.ValidateBOM(s, assembly.Id, bom);
            Assert.Equal(BOMOperationResultCode.ValidationFailure, result.ResultCode);
            // Only the added line is reported, as a single MissingIntenralPartNumber issue.
            Assert.Equal(BOMIssueType.MissingIntenralPartNumber, result.BOMIssues.Single().IssueType);
            // GetBOM on the resistor, which was never given a BOM here, raises xTendException.
            Fails<xTendException>(() => boms.GetBOM(s, resistor.Id));
            Fails<xTendException>(() => boms.GetBOMByPartNumber(s, "NO-SUCH-ASY", "C"));
        }

        [Fact]
        public void Processes()
        {
            var processes = new ProcessServices();
            var process = Process();
            var smt = Op("SMT");
            Assert.Equal("Place parts", processes.GetOperationSteps(s, smt.Id, null).Single().Name);
            processes.ModifyOperationERPIdentity(s, smt.Id, "Routing", "R-10");
            // Op reads the process again, so the new ERP identity is visible.
            Assert.Equal("R-10", Op("SMT").ERPIdentityValue);
            // Starting approvals is expected to create a single approval, still pending.
            processes.InitiateAllProcessApprovals(s, process.Id);
            var approval = processes.GetProcessApprovals(s, process.Id).Single();
            Assert.Equal(ApprovalStatus.PendingApproval, approval.ApprovalStatus);
            // Release is refused while the approval is pending.
            Fails<NotApprovedException>(() => processes.ReleaseProcessForProduction(s, process.Id));
            // Approving as Engineering with the fixture login lets the release go through.
            processes.ExecuteApprovalItemAction(s, approval.Id, "Engineering", Login, ApprovalStatus.Approved, "ok");
            processes.ReleaseProcessForProduction(s, process.Id);
            Assert.Equal(ProcessProductionStatus.ReleasedForProduction, processes.GetProcess(s, process.Id).ProductionStatus);
            Fails<ProcessDoesNotExistException>(() => processes.GetProcess(s, Guid.NewGuid()));
            // An unknown assembly gives an empty result, whereas the unknown process Id above
            // throws.
            Assert.Empty(processes.FindProductionProcesses(s, "NO-SUCH-ASY", "A", "1"));
        }

        [Fact]
        public void Batches()
        {
            var batches = new BatchServices();
            var batch = NewBatch("B-7");
            batch.Quantity = 9;
            batches.UpdateBatch(s, batch);
            var byName = new[] { new BatchSearchCriteria { SearchFieldName = BatchFieldNames.BatchName, SearchValue = "B-7" } };
            // The name search returns the updated quantity of 9.
            Assert.Equal(9, batches.FindBatches(s, byName, null, 10, 1).Results.Single().Quantity);
            var order = batches.CreateWorkOrder(s, new WorkOrder { Name = "WO-7", Quantity = 9 });
            batches.AddBatchToOrder(s, order.Id, batch.Id);
            batches.UpdateWorkOrderLineItems(s, order.Id, new[] { new OrderLineItem { PartNumber = "PCB-100", OrderedQuantity = 9 } });
            var read = batches.FindWorkOrderByNumber(s, "WO-7");
            // Reading the order by number shows both the added batch and the line item.
            Assert.Equal(new object[] { batch.Id, "PCB-100" }, new object[] { read.AssociatedBatches.Single().Id, read.LineItems.Single().PartNumber });
            batches.DeleteBatch(s, batch.Id);
            Assert.Empty(batches.FindBatches(s, byName, null, 10, 1).Results);
            batches.DeleteWorkOrder(s, order.Id);
            // Once the order is deleted, looking it up by number raises
            // WorkOrderNotFoundException.
            Fails<WorkOrderNotFoundException>(() => batches.FindWorkOrderByNumber(s, "WO-7"));
        }

        [Fact]
        public void Packout()
        {
            var packout = new PackoutServices();
            var list = packout.GetPackingList(s, Op("Pack").Id, null, null);
            // The list for the Pack operation has the same name with or without a batch Id.
            Assert.Equal(list.Name, packout.GetPackingList(s, Op("Pack").Id, null, NewBatch("Pack batch").Id).Name);
            var line = list.Items.Single();
            var box = items.CreateItem(s, new Item { UID = "BOX-1", Classification = ItemClassification.Box });
            foreach (var uid in new[] { "PK-1", "PK-2", "PK-3" })
                NewItem(uid, "PCB-100", 1);
            packout.PackItem(s, line, "BOX-1", "PK-1", null, null, null);
            packout.PackItem(s, line, "BOX-1", "PK-2", null, null, null);
            // The third unit packed into BOX-1 is refused with PackingException.
            Fails<PackingException>(() => packout.PackItem(s, line, "BOX-1", "PK-3", null, null, null));
            packout.UnpackItem(s, line, "BOX-1", "PK-1");
            // After PK-1 is unpacked, only PK-2 remains in the box.
            Assert.Equal("PK-2", items.GetItemChildren(s, box.Id, false).Single().UID);
            var pallet = items.CreateItem(s, new Item { UID = "PALLET-1", Classification = ItemClassification.Box });
            // The box is packed into the pallet with no packing list line.
            packout.PackItem(s, null, "PALLET-1", "BOX-1", null, null, null);
            // With true, the listing also includes PK-2, which sits inside BOX-1, so nested items
            // are reached.
            Assert.Equal(new[] { "BOX-1", "PK-2" }, items.GetItemChildren(s, pallet.Id, true).Select(i => i.UID));
        }

        [Fact]
        public void StationSetup()
        {
            var setup = new StationSetupServices();
            var smt = Op("SMT");
            var station = new ResourceServices().FindResource(s, "SMT line", FactoryResourceType.Workstation);
            // The SMT operation on the SMT line requires RES-10K.
            Assert.Equal("RES-10K", setup.GetRequiredSetup(s, smt.Id, station.Id, null).Items.Single().PartNumber);
            var reel = NewItem("SET-R1", "RES-10K", 1000);
            var slot = new SetupLocation { UID = "SLOT-1", WorkstationId = station.Id };
            // The RES-10K reel is loaded into SLOT-1 of the station.
            setup.LoadItem(s, smt.Id, reel.Id, slot);
            Assert.Equal("SET-R1", setup.GetCurrentSetup(s, station.Id).Items.Single().ActualItem.UID);
            // Loading a CAP-1 item into the same slot raises StationSetupException.
            Fails<StationSetupException>(() => setup.LoadItem(s, smt.Id, NewItem("SET-C1", "CAP-1", 10).Id, slot));
            setup.UnloadItem(s, reel.Id);
            // Unloading the reel leaves the station's setup empty.
            Assert.Empty(setup.GetCurrentSetup(s, station.Id).Items);
        }

        [Fact]
        public void Tracking()
        {
            var tracking = new TrackingServices();
            var batch = NewBatch("Track batch");
            Guid smt = Op("SMT").Id, pack = Op("Pack").Id, station = new ResourceServices().FindResource(s, "SMT line", FactoryResourceType.Workstation).Id;
            // The unit comes back as PCB-100, the assembly that NewBatch set on the batch.
            var unit = tracking.InitializeProduct(s, batch.Id, "SN-1");
            Assert.Equal("PCB-100", unit.PartNumber);
            // The alias resolves to the same item through GetItem.
            tracking.AddAliasUID(s, unit.Id, "MAC-00:11");
            Assert.Equal(unit.Id, items.GetItem(s, "MAC-00:11").Id);
            Assert.Equal(smt, tracking.GetNextOperation(s, "SN-1"));
            var start = tracking.StartOperation(s, DateTime.Now, smt, "SN-1", station, Login);
            // A second start while the transaction is still open returns a result code instead of
            // throwing.
            Assert.Equal(StartResultCode.OpenProductTransactionExists, tracking.StartOperation(s, DateTime.Now, smt, "SN-1", station, Login).ResultCode);
            // TransactionId is nullable, and Value throws if the start returned none.
            tracking.RecordNewItemData(s, start.TransactionId.Value, new TrackedDataItem[] { new NumericMeasurement { MeasurementName = "Voltage", Value = 3.3 } });
            Assert.Equal(3.3, ((NumericMeasurement)tracking.GetTrackedItemData(s, unit.Id, TrackedDataItemFilter.Measurement, 10, 1).Results.Single()).Value);
            Assert.Equal(FinishResultCode.Success, tracking.FinishOperation(s, DateTime.Now, start.TransactionId.Value, false, null, null).ResultCode);
            // After SMT finishes, the next operation is Pack, queried here through the alias.
            Assert.Equal(pack, tracking.GetNextOperation(s, "MAC-00:11"));
            tracking.TrackThroughOperation(s, DateTime.Now, DateTime.Now, pack, "SN-1", false, null, null, station, Login);
            // Once Pack has been tracked through, no operation remains and Guid.Empty comes back.
            Assert.Equal(Guid.Empty, tracking.GetNextOperation(s, "SN-1"));
            // SN-1 already exists, so initializing it again raises DuplicateItemException.
            Fails<DuplicateItemException>(() => tracking.InitializeProduct(s, batch.Id, "SN-1"));
            var panel = new PCBPanelItem { UID = "PNL-1", Classification = ItemClassification.PCBPanel };
            panel.Circuits.Add(new PCBCircuitItem { UID = "PNL-1-1", CircuitOrder = 1, Classification = ItemClassification.Assembly });
            // A panel with one circuit is initialized in the same batch, and the panel item takes
            // the PCB-100 part number.
            tracking.InitializePanel(s, batch.Id, panel);
            Assert.Equal("PCB-100", items.GetItem(s, "PNL-1").PartNumber);
        }
    }
}
