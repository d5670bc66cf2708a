INSERT INTO ProductCategories (Id, DeviceId, OrganizationId, Code, Description, IsActive, ChangeStock, BlockOtherCategories, TypeId, StockTypeId, StockCalcType, Color, OrderPOS, IsPosVisible, MarkToUpdate) VALUES
(1, 1, 1, 'PAO', 'Pão', 1, 0, 0, 1, 1, 3, '#D2691E', 1, 1, 0),
(2, 1, 1, 'PAS', 'Pastelaria', 1, 0, 0, 1, 1, 3, '#FF69B4', 2, 1, 0),
(3, 1, 1, 'BEB', 'Bebidas', 1, 0, 0, 1, 1, 3, '#1E90FF', 3, 1, 0);
INSERT INTO Product (Id, DeviceId, OrganizationId, Code, Name, POSName, CategoryId, CategoryDeviceId, CategoryCode, VatId, UnitPrice, PurchasePrice, TypeId, MeasureUnitId, MeasureUnitDeviceId, MeasureUnitCode, StockTypeId, StockCalcType, ChangeStock, StockQuantity, InitialQuantity, IsActive, IsPosVisible, IsFavorite, IsAdjustment, HaveSerialNumber, OrderPOS, PreparationAreaId, PreparationAreaDeviceId, SystemEntryDate, MarkToUpdate) VALUES
(1, 1, 1, 'PAO01', 'Papo-seco', 'Papo-seco', 1, 1, 'PAO', 3, 0.20, 0.06, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 1, NULL, NULL, '2024-01-01 00:00:00', 0),
(2, 1, 1, 'PAO02', 'Pão de mistura', 'Pão de mistura', 1, 1, 'PAO', 3, 0.35, 0.10, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 2, NULL, NULL, '2024-01-01 00:00:00', 0),
(3, 1, 1, 'PAO03', 'Broa de milho', 'Broa de milho', 1, 1, 'PAO', 3, 2.50, 0.90, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 3, NULL, NULL, '2024-01-01 00:00:00', 0),
(4, 1, 1, 'PAS01', 'Pastel de nata', 'Pastel de nata', 2, 1, 'PAS', 1, 1.10, 0.35, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 1, 0, 0, 4, NULL, NULL, '2024-01-01 00:00:00', 0),
(5, 1, 1, 'PAS02', 'Croissant', 'Croissant', 2, 1, 'PAS', 1, 1.20, 0.40, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 5, NULL, NULL, '2024-01-01 00:00:00', 0),
(6, 1, 1, 'PAS03', 'Bola de Berlim', 'Bola de Berlim', 2, 1, 'PAS', 1, 1.30, 0.45, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 6, NULL, NULL, '2024-01-01 00:00:00', 0),
(7, 1, 1, 'BEB01', 'Café', 'Café', 3, 1, 'BEB', 1, 0.75, 0.15, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 7, NULL, NULL, '2024-01-01 00:00:00', 0),
(8, 1, 1, 'BEB02', 'Galão', 'Galão', 3, 1, 'BEB', 1, 1.20, 0.30, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 8, NULL, NULL, '2024-01-01 00:00:00', 0),
(9, 1, 1, 'BEB03', 'Água 0,5L', 'Água 0,5L', 3, 1, 'BEB', 1, 0.90, 0.25, 1, 1, 1, 'UN', 1, 3, 0, 0, 0, 1, 1, 0, 0, 0, 9, NULL, NULL, '2024-01-01 00:00:00', 0);
