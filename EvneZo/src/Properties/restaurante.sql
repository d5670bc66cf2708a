INSERT INTO PreparationArea (Id, DeviceId, Name, IsActive, RollPrinterId, PrintDoubleWidth, PrintDoubleHeight) VALUES (1, 1, 'Cozinha', 1, 0, 0, 0);
INSERT INTO Room (Id, DeviceId, Name, OrderPOS, IsActive, AskNumberPersonsPerTable, LockTableByOperator, CreationDate) VALUES (1, 1, 'Sala', 1, 1, 0, 0, '2024-01-01 00:00:00');
INSERT INTO `Table` (Id, DeviceId, RoomId, RoomDeviceId, Name, Number, OrderPOS, IsActive) VALUES
(1, 1, 1, 1, 'Mesa 1', '1', 1, 1),
(2, 1, 1, 1, 'Mesa 2', '2', 2, 1),
(3, 1, 1, 1, 'Mesa 3', '3', 3, 1),
(4, 1, 1, 1, 'Mesa 4', '4', 4, 1),
(5, 1, 1, 1, 'Mesa 5', '5', 5, 1),
(6, 1, 1, 1, 'Mesa 6', '6', 6, 1);
INSERT INTO ProductCategories (Id, DeviceId, OrganizationId, Code, Description, IsActive, ChangeStock, BlockOtherCategories, TypeId, StockTypeId, StockCalcType, Color, OrderPOS, IsPosVisible, MarkToUpdate) VALUES
(1, 1, 1, 'ENT', 'Entradas', 1, 0, 0, 1, 1, 3, '#FF8C00', 1, 1, 0),
(2, 1, 1, 'PRA', 'Pratos', 1, 0, 0, 1, 1, 3, '#B22222', 2, 1, 0),
(3, 1, 1, 'SOB', 'Sobremesas', 1, 0, 0, 1, 1, 3, '#8B008B', 3, 1, 0),
(4, 1, 1, 'BEB', 'Bebidas', 1, 0, 0, 1, 1, 3, '#1E90FF', 4, 1, 0);
INSERT INTO Product (Id, DeviceId, OrganizationId, Code, Name, POSName, CategoryId, CategoryDeviceId, CategoryCode, VatId, UnitPrice, PurchasePrice, TypeId, MeasureUnitId, MeasureUnitDeviceId, MeasureUnitCode, StockTypeId, StockCalcType, ChangeStock, StockQuantity, InitialQuantity, IsActive, IsPosVisible, IsFavorite, IsAdjustment, HaveSerialNumber, OrderPOS, PreparationAreaId, PreparationAreaDeviceId, SystemEntryDate, MarkToUpdate) VALUES
(1, 1, 1, 'ENT01', 'Pão e manteiga', 'Pão e manteiga', 1, 1, 'ENT', 2, 1.50, 0.40, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 1, 1, 1, '2024-01-01 00:00:00', 0),
(2, 1, 1, 'ENT02', 'Azeitonas', 'Azeitonas', 1, 1, 'ENT', 2, 1.20, 0.30, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 2, 1, 1, '2024-01-01 00:00:00', 0),
(3, 1, 1, 'ENT03', 'Sopa do dia', 'Sopa do dia', 1, 1, 'ENT', 2, 2.00, 0.60, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 3, 1, 1, '2024-01-01 00:00:00', 0),
(4, 1, 1, 'PRA01', 'Bacalhau à Brás', 'Bacalhau à Brás', 2, 1, 'PRA', 2, 12.50, 4.00, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 4, 1, 1, '2024-01-01 00:00:00', 0),
(5, 1, 1, 'PRA02', 'Bitoque', 'Bitoque', 2, 1, 'PRA', 2, 10.00, 3.50, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 5, 1, 1, '2024-01-01 00:00:00', 0),
(6, 1, 1, 'PRA03', 'Dourada grelhada', 'Dourada grelhada', 2, 1, 'PRA', 2, 13.50, 5.00, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 6, 1, 1, '2024-01-01 00:00:00', 0),
(7, 1, 1, 'PRA04', 'Prato vegetariano', 'Prato vegetariano', 2, 1, 'PRA', 2, 9.50, 3.00, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 7, 1, 1, '2024-01-01 00:00:00', 0),
(8, 1, 1, 'SOB01', 'Mousse de chocolate', 'Mousse de chocolate', 3, 1, 'SOB', 2, 3.50, 0.90, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 8, 1, 1, '2024-01-01 00:00:00', 0),
(9, 1, 1, 'SOB02', 'Pudim', 'Pudim', 3, 1, 'SOB', 2, 3.00, 0.80, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 9, 1, 1, '2024-01-01 00:00:00', 0),
(10, 1, 1, 'BEB01', 'Água 0,5L', 'Água 0,5L', 4, 1, 'BEB', 2, 1.50, 0.30, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 10, 1, 1, '2024-01-01 00:00:00', 0),
(11, 1, 1, 'BEB02', 'Sumo natural', 'Sumo natural', 4, 1, 'BEB', 2, 2.50, 0.70, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 11, 1, 1, '2024-01-01 00:00:00', 0),
(12, 1, 1, 'BEB03', 'Vinho da casa 0,5L', 'Vinho da casa 0,5L', 4, 1, 'BEB', 1, 6.00, 2.00, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 12, 1, 1, '2024-01-01 00:00:00', 0),
(13, 1, 1, 'BEB04', 'Café', 'Café', 4, 1, 'BEB', 2, 0.90, 0.15, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 13, 1, 1, '2024-01-01 00:00:00', 0);
