INSERT INTO ProductCategories (Id, DeviceId, OrganizationId, Code, Description, IsActive, ChangeStock, BlockOtherCategories, TypeId, StockTypeId, StockCalcType, Color, OrderPOS, IsPosVisible, MarkToUpdate) VALUES
(1, 1, 1, 'FRU', 'Fruta', 1, 1, 0, 1, 1, 3, '#FF4500', 1, 1, 0),
(2, 1, 1, 'LEG', 'Legumes', 1, 1, 0, 1, 1, 3, '#228B22', 2, 1, 0),
(3, 1, 1, 'SEC', 'Frutos secos', 1, 1, 0, 1, 1, 3, '#8B4513', 3, 1, 0);
INSERT INTO Product (Id, DeviceId, OrganizationId, Code, Name, POSName, CategoryId, CategoryDeviceId, CategoryCode, VatId, UnitPrice, PurchasePrice, TypeId, MeasureUnitId, MeasureUnitDeviceId, MeasureUnitCode, StockTypeId, StockCalcType, ChangeStock, StockQuantity, InitialQuantity, IsActive, IsPosVisible, IsFavorite, IsAdjustment, HaveSerialNumber, OrderPOS, PreparationAreaId, PreparationAreaDeviceId, SystemEntryDate, MarkToUpdate) VALUES
(1, 1, 1, 'FRU01', 'Maçã', 'Maçã', 1, 1, 'FRU', 3, 1.80, 0.90, 1, 2, 1, 'KG', 1, 3, 1, 50, 50, 1, 1, 1, 0, 0, 1, NULL, NULL, '2024-01-01 00:00:00', 0),
(2, 1, 1, 'FRU02', 'Banana', 'Banana', 1, 1, 'FRU', 3, 1.40, 0.70, 1, 2, 1, 'KG', 1, 3, 1, 40, 40, 1, 1, 1, 0, 0, 2, NULL, NULL, '2024-01-01 00:00:00', 0),
(3, 1, 1, 'FRU03', 'Laranja', 'Laranja', 1, 1, 'FRU', 3, 1.30, 0.60, 1, 2, 1, 'KG', 1, 3, 1, 60, 60, 1, 1, 1, 0, 0, 3, NULL, NULL, '2024-01-01 00:00:00', 0),
(4, 1, 1, 'FRU04', 'Pera rocha', 'Pera rocha', 1, 1, 'FRU', 3, 1.90, 0.90, 1, 2, 1, 'KG', 1, 3, 1, 40, 40, 1, 1, 1, 0, 0, 4, NULL, NULL, '2024-01-01 00:00:00', 0),
(5, 1, 1, 'LEG01', 'Batata', 'Batata', 2, 1, 'LEG', 3, 0.90, 0.40, 1, 2, 1, 'KG', 1, 3, 1, 100, 100, 1, 1, 0, 0, 0, 5, NULL, NULL, '2024-01-01 00:00:00', 0),
(6, 1, 1, 'LEG02', 'Cenoura', 'Cenoura', 2, 1, 'LEG', 3, 1.10, 0.50, 1, 2, 1, 'KG', 1, 3, 1, 30, 30, 1, 1, 0, 0, 0, 6, NULL, NULL, '2024-01-01 00:00:00', 0),
(7, 1, 1, 'LEG03', 'Alface', 'Alface', 2, 1, 'LEG', 3, 0.80, 0.30, 1, 1, 1, 'UN', 1, 3, 1, 20, 20, 1, 1, 0, 0, 0, 7, NULL, NULL, '2024-01-01 00:00:00', 0),
(8, 1, 1, 'SEC01', 'Amêndoa 200g', 'Amêndoa 200g', 3, 1, 'SEC', 2, 3.50, 1.80, 1, 1, 1, 'UN', 1, 3, 1, 15, 15, 1, 1, 0, 0, 0, 8, NULL, NULL, '2024-01-01 00:00:00', 0),
(9, 1, 1, 'SEC02', 'Noz 200g', 'Noz 200g', 3, 1, 'SEC', 2, 3.90, 2.00, 1, 1, 1, 'UN', 1, 3, 1, 15, 15, 1, 1, 0, 0, 0, 9, NULL, NULL, '2024-01-01 00:00:00', 0);
