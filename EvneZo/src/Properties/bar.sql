INSERT INTO PreparationArea (Id, DeviceId, Name, IsActive, RollPrinterId, PrintDoubleWidth, PrintDoubleHeight) VALUES (1, 1, 'Bar', 1, 0, 0, 0);
INSERT INTO Room (Id, DeviceId, Name, OrderPOS, IsActive, AskNumberPersonsPerTable, LockTableByOperator, CreationDate) VALUES (1, 1, 'Sala', 1, 1, 0, 0, '2024-01-01 00:00:00');
INSERT INTO `Table` (Id, DeviceId, RoomId, RoomDeviceId, Name, Number, OrderPOS, IsActive) VALUES
(1, 1, 1, 1, 'Balcão', '1', 1, 1),
(2, 1, 1, 1, 'Esplanada 1', '2', 2, 1),
(3, 1, 1, 1, 'Esplanada 2', '3', 3, 1),
(4, 1, 1, 1, 'Sala 1', '4', 4, 1);
INSERT INTO ProductCategories (Id, DeviceId, OrganizationId, Code, Description, IsActive, ChangeStock, BlockOtherCategories, TypeId, StockTypeId, StockCalcType, Color, OrderPOS, IsPosVisible, MarkToUpdate) VALUES
(1, 1, 1, 'CAF', 'Cafetaria', 1, 0, 0, 1, 1, 3, '#8B4513', 1, 1, 0),
(2, 1, 1, 'CER', 'Cervejas', 1, 0, 0, 1, 1, 3, '#DAA520', 2, 1, 0),
(3, 1, 1, 'REF', 'Refrigerantes', 1, 0, 0, 1, 1, 3, '#1E90FF', 3, 1, 0),
(4, 1, 1, 'SNA', 'Snacks', 1, 0, 0, 1, 1, 3, '#FF8C00', 4, 1, 0);
INSERT INTO Product (Id, DeviceId, OrganizationId, Code, Name, POSName, CategoryId, CategoryDeviceId, CategoryCode, VatId, UnitPrice, PurchasePrice, TypeId, MeasureUnitId, MeasureUnitDeviceId, MeasureUnitCode, StockTypeId, StockCalcType, ChangeStock, StockQuantity, InitialQuantity, IsActive, IsPosVisible, IsFavorite, IsAdjustment, HaveSerialNumber, OrderPOS, PreparationAreaId, PreparationAreaDeviceId, SystemEntryDate, MarkToUpdate) VALUES
(1, 1, 1, 'CAF01', 'Café', 'Café', 1, 1, 'CAF', 2, 0.80, 0.15, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 1, 1, 1, '2024-01-01 00:00:00', 0),
(2, 1, 1, 'CAF02', 'Galão', 'Galão', 1, 1, 'CAF', 2, 1.30, 0.30, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 2, 1, 1, '2024-01-01 00:00:00', 0),
(3, 1, 1, 'CAF03', 'Chá', 'Chá', 1, 1, 'CAF', 2, 1.10, 0.20, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 3, 1, 1, '2024-01-01 00:00:00', 0),
(4, 1, 1, 'CER01', 'Imperial', 'Imperial', 2, 1, 'CER', 1, 1.50, 0.50, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 4, 1, 1, '2024-01-01 00:00:00', 0),
(5, 1, 1, 'CER02', 'Cerveja garrafa 0,33L', 'Cerveja garrafa 0,33L', 2, 1, 'CER', 1, 1.80, 0.60, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 5, 1, 1, '2024-01-01 00:00:00', 0),
(6, 1, 1, 'REF01', 'Água 0,5L', 'Água 0,5L', 3, 1, 'REF', 2, 1.00, 0.25, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 6, 1, 1, '2024-01-01 00:00:00', 0),
(7, 1, 1, 'REF02', 'Refrigerante lata', 'Refrigerante lata', 3, 1, 'REF', 2, 1.60, 0.50, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 7, 1, 1, '2024-01-01 00:00:00', 0),
(8, 1, 1, 'REF03', 'Sumo de laranja', 'Sumo de laranja', 3, 1, 'REF', 2, 2.00, 0.60, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 8, 1, 1, '2024-01-01 00:00:00', 0),
(9, 1, 1, 'SNA01', 'Tosta mista', 'Tosta mista', 4, 1, 'SNA', 2, 3.00, 1.00, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 9, 1, 1, '2024-01-01 00:00:00', 0),
(10, 1, 1, 'SNA02', 'Pastel de nata', 'Pastel de nata', 4, 1, 'SNA', 2, 1.20, 0.40, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 10, 1, 1, '2024-01-01 00:00:00', 0),
(11, 1, 1, 'SNA03', 'Batatas fritas pacote', 'Batatas fritas pacote', 4, 1, 'SNA', 2, 1.50, 0.50, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 11, 1, 1, '2024-01-01 00:00:00', 0);
