INSERT INTO ProductCategories (Id, DeviceId, OrganizationId, Code, Description, IsActive, ChangeStock, BlockOtherCategories, TypeId, StockTypeId, StockCalcType, Color, OrderPOS, IsPosVisible, MarkToUpdate) VALUES
(1, 1, 1, 'VES', 'Vestuário', 1, 1, 0, 1, 1, 3, '#4682B4', 1, 1, 0),
(2, 1, 1, 'CAL', 'Calçado', 1, 1, 0, 1, 1, 3, '#8B4513', 2, 1, 0),
(3, 1, 1, 'ACE', 'Acessórios', 1, 1, 0, 1, 1, 3, '#2E8B57', 3, 1, 0);
INSERT INTO Product (Id, DeviceId, OrganizationId, Code, Name, POSName, CategoryId, CategoryDeviceId, CategoryCode, VatId, UnitPrice, PurchasePrice, TypeId, MeasureUnitId, MeasureUnitDeviceId, MeasureUnitCode, StockTypeId, StockCalcType, ChangeStock, StockQuantity, InitialQuantity, IsActive, IsPosVisible, IsFavorite, IsAdjustment, HaveSerialNumber, OrderPOS, PreparationAreaId, PreparationAreaDeviceId, SystemEntryDate, MarkToUpdate) VALUES
(1, 1, 1, 'VES01', 'T-shirt', 'T-shirt', 1, 1, 'VES', 1, 12.00, 5.00, 1, 1, 1, 'UN', 1, 3, 1, 20, 20, 1, 1, 1, 0, 0, 1, NULL, NULL, '2024-01-01 00:00:00', 0),
(2, 1, 1, 'VES02', 'Camisola', 'Camisola', 1, 1, 'VES', 1, 25.00, 10.00, 1, 1, 1, 'UN', 1, 3, 1, 10, 10, 1, 1, 1, 0, 0, 2, NULL, NULL, '2024-01-01 00:00:00', 0),
(3, 1, 1, 'VES03', 'Calças de ganga', 'Calças de ganga', 1, 1, 'VES', 1, 35.00, 15.00, 1, 1, 1, 'UN', 1, 3, 1, 8, 8, 1, 1, 1, 0, 0, 3, NULL, NULL, '2024-01-01 00:00:00', 0),
(4, 1, 1, 'CAL01', 'Sapatilhas', 'Sapatilhas', 2, 1, 'CAL', 1, 45.00, 20.00, 1, 1, 1, 'UN', 1, 3, 1, 6, 6, 1, 1, 1, 0, 0, 4, NULL, NULL, '2024-01-01 00:00:00', 0),
(5, 1, 1, 'CAL02', 'Sandálias', 'Sandálias', 2, 1, 'CAL', 1, 22.00, 9.00, 1, 1, 1, 'UN', 1, 3, 1, 6, 6, 1, 1, 0, 0, 0, 5, NULL, NULL, '2024-01-01 00:00:00', 0),
(6, 1, 1, 'ACE01', 'Boné', 'Boné', 3, 1, 'ACE', 1, 9.00, 3.00, 1, 1, 1, 'UN', 1, 3, 1, 15, 15, 1, 1, 0, 0, 0, 6, NULL, NULL, '2024-01-01 00:00:00', 0),
(7, 1, 1, 'ACE02', 'Cinto', 'Cinto', 3, 1, 'ACE', 1, 15.00, 5.00, 1, 1, 1, 'UN', 1, 3, 1, 10, 10, 1, 1, 0, 0, 0, 7, NULL, NULL, '2024-01-01 00:00:00', 0),
(8, 1, 1, 'ACE03', 'Meias (par)', 'Meias (par)', 3, 1, 'ACE', 1, 4.00, 1.00, 1, 1, 1, 'UN', 1, 3, 1, 30, 30, 1, 1, 0, 0, 0, 8, NULL, NULL, '2024-01-01 00:00:00', 0);
