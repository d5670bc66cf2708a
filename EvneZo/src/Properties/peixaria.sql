INSERT INTO ProductCategories (Id, DeviceId, OrganizationId, Code, Description, IsActive, ChangeStock, BlockOtherCategories, TypeId, StockTypeId, StockCalcType, Color, OrderPOS, IsPosVisible, MarkToUpdate) VALUES
(1, 1, 1, 'FRE', 'Peixe fresco', 1, 1, 0, 1, 1, 3, '#4682B4', 1, 1, 0),
(2, 1, 1, 'MAR', 'Marisco', 1, 1, 0, 1, 1, 3, '#FF6347', 2, 1, 0),
(3, 1, 1, 'CON', 'Congelados', 1, 1, 0, 1, 1, 3, '#87CEEB', 3, 1, 0);
INSERT INTO Product (Id, DeviceId, OrganizationId, Code, Name, POSName, CategoryId, CategoryDeviceId, CategoryCode, VatId, UnitPrice, PurchasePrice, TypeId, MeasureUnitId, MeasureUnitDeviceId, MeasureUnitCode, StockTypeId, StockCalcType, ChangeStock, StockQuantity, InitialQuantity, IsActive, IsPosVisible, IsFavorite, IsAdjustment, HaveSerialNumber, OrderPOS, PreparationAreaId, PreparationAreaDeviceId, SystemEntryDate, MarkToUpdate) VALUES
(1, 1, 1, 'FRE01', 'Sardinha', 'Sardinha', 1, 1, 'FRE', 3, 6.50, 3.50, 1, 2, 1, 'KG', 1, 3, 1, 20, 20, 1, 1, 1, 0, 0, 1, NULL, NULL, '2024-01-01 00:00:00', 0),
(2, 1, 1, 'FRE02', 'Dourada', 'Dourada', 1, 1, 'FRE', 3, 9.90, 5.50, 1, 2, 1, 'KG', 1, 3, 1, 15, 15, 1, 1, 1, 0, 0, 2, NULL, NULL, '2024-01-01 00:00:00', 0),
(3, 1, 1, 'FRE03', 'Robalo', 'Robalo', 1, 1, 'FRE', 3, 11.50, 6.50, 1, 2, 1, 'KG', 1, 3, 1, 15, 15, 1, 1, 1, 0, 0, 3, NULL, NULL, '2024-01-01 00:00:00', 0),
(4, 1, 1, 'FRE04', 'Carapau', 'Carapau', 1, 1, 'FRE', 3, 5.90, 3.00, 1, 2, 1, 'KG', 1, 3, 1, 20, 20, 1, 1, 1, 0, 0, 4, NULL, NULL, '2024-01-01 00:00:00', 0),
(5, 1, 1, 'MAR01', 'Amêijoa', 'Amêijoa', 2, 1, 'MAR', 3, 14.00, 8.00, 1, 2, 1, 'KG', 1, 3, 1, 5, 5, 1, 1, 0, 0, 0, 5, NULL, NULL, '2024-01-01 00:00:00', 0),
(6, 1, 1, 'MAR02', 'Camarão', 'Camarão', 2, 1, 'MAR', 3, 16.50, 9.50, 1, 2, 1, 'KG', 1, 3, 1, 5, 5, 1, 1, 0, 0, 0, 6, NULL, NULL, '2024-01-01 00:00:00', 0),
(7, 1, 1, 'CON01', 'Pescada congelada', 'Pescada congelada', 3, 1, 'CON', 3, 7.50, 4.00, 1, 2, 1, 'KG', 1, 3, 1, 25, 25, 1, 1, 0, 0, 0, 7, NULL, NULL, '2024-01-01 00:00:00', 0),
(8, 1, 1, 'CON02', 'Polvo congelado', 'Polvo congelado', 3, 1, 'CON', 3, 12.90, 7.50, 1, 2, 1, 'KG', 1, 3, 1, 10, 10, 1, 1, 0, 0, 0, 8, NULL, NULL, '2024-01-01 00:00:00', 0);
