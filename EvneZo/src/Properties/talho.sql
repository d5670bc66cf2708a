INSERT INTO ProductCategories (Id, DeviceId, OrganizationId, Code, Description, IsActive, ChangeStock, BlockOtherCategories, TypeId, StockTypeId, StockCalcType, Color, OrderPOS, IsPosVisible, MarkToUpdate) VALUES
(1, 1, 1, 'VAC', 'Vaca', 1, 1, 0, 1, 1, 3, '#8B0000', 1, 1, 0),
(2, 1, 1, 'POR', 'Porco', 1, 1, 0, 1, 1, 3, '#FA8072', 2, 1, 0),
(3, 1, 1, 'AVE', 'Aves', 1, 1, 0, 1, 1, 3, '#DAA520', 3, 1, 0);
INSERT INTO Product (Id, DeviceId, OrganizationId, Code, Name, POSName, CategoryId, CategoryDeviceId, CategoryCode, VatId, UnitPrice, PurchasePrice, TypeId, MeasureUnitId, MeasureUnitDeviceId, MeasureUnitCode, StockTypeId, StockCalcType, ChangeStock, StockQuantity, InitialQuantity, IsActive, IsPosVisible, IsFavorite, IsAdjustment, HaveSerialNumber, OrderPOS, PreparationAreaId, PreparationAreaDeviceId, SystemEntryDate, MarkToUpdate) VALUES
(1, 1, 1, 'VAC01', 'Bife da vazia', 'Bife da vazia', 1, 1, 'VAC', 3, 18.90, 11.00, 1, 2, 1, 'KG', 1, 3, 1, 10, 10, 1, 1, 1, 0, 0, 1, NULL, NULL, '2024-01-01 00:00:00', 0),
(2, 1, 1, 'VAC02', 'Carne picada', 'Carne picada', 1, 1, 'VAC', 3, 8.90, 5.00, 1, 2, 1, 'KG', 1, 3, 1, 15, 15, 1, 1, 1, 0, 0, 2, NULL, NULL, '2024-01-01 00:00:00', 0),
(3, 1, 1, 'POR01', 'Costeletas de porco', 'Costeletas de porco', 2, 1, 'POR', 3, 6.90, 3.80, 1, 2, 1, 'KG', 1, 3, 1, 20, 20, 1, 1, 1, 0, 0, 3, NULL, NULL, '2024-01-01 00:00:00', 0),
(4, 1, 1, 'POR02', 'Entremeada', 'Entremeada', 2, 1, 'POR', 3, 5.90, 3.20, 1, 2, 1, 'KG', 1, 3, 1, 15, 15, 1, 1, 1, 0, 0, 4, NULL, NULL, '2024-01-01 00:00:00', 0),
(5, 1, 1, 'POR03', 'Lombo de porco', 'Lombo de porco', 2, 1, 'POR', 3, 7.50, 4.20, 1, 2, 1, 'KG', 1, 3, 1, 12, 12, 1, 1, 0, 0, 0, 5, NULL, NULL, '2024-01-01 00:00:00', 0),
(6, 1, 1, 'AVE01', 'Frango inteiro', 'Frango inteiro', 3, 1, 'AVE', 3, 3.20, 1.90, 1, 2, 1, 'KG', 1, 3, 1, 25, 25, 1, 1, 0, 0, 0, 6, NULL, NULL, '2024-01-01 00:00:00', 0),
(7, 1, 1, 'AVE02', 'Peito de frango', 'Peito de frango', 3, 1, 'AVE', 3, 6.50, 3.80, 1, 2, 1, 'KG', 1, 3, 1, 15, 15, 1, 1, 0, 0, 0, 7, NULL, NULL, '2024-01-01 00:00:00', 0),
(8, 1, 1, 'AVE03', 'Peru fatiado', 'Peru fatiado', 3, 1, 'AVE', 3, 7.90, 4.50, 1, 2, 1, 'KG', 1, 3, 1, 10, 10, 1, 1, 0, 0, 0, 8, NULL, NULL, '2024-01-01 00:00:00', 0);
