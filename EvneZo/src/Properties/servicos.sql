INSERT INTO ProductCategories (Id, DeviceId, OrganizationId, Code, Description, IsActive, ChangeStock, BlockOtherCategories, TypeId, StockTypeId, StockCalcType, Color, OrderPOS, IsPosVisible, MarkToUpdate) VALUES
(1, 1, 1, 'CON', 'Consultoria', 1, 0, 0, 1, 1, 3, '#4682B4', 1, 1, 0),
(2, 1, 1, 'FOR', 'Formação', 1, 0, 0, 1, 1, 3, '#2E8B57', 2, 1, 0),
(3, 1, 1, 'MAN', 'Manutenção', 1, 0, 0, 1, 1, 3, '#B8860B', 3, 1, 0);
INSERT INTO Product (Id, DeviceId, OrganizationId, Code, Name, POSName, CategoryId, CategoryDeviceId, CategoryCode, VatId, UnitPrice, PurchasePrice, TypeId, MeasureUnitId, MeasureUnitDeviceId, MeasureUnitCode, StockTypeId, StockCalcType, ChangeStock, StockQuantity, InitialQuantity, IsActive, IsPosVisible, IsFavorite, IsAdjustment, HaveSerialNumber, OrderPOS, PreparationAreaId, PreparationAreaDeviceId, SystemEntryDate, MarkToUpdate) VALUES
(1, 1, 1, 'CON01', 'Hora de consultoria', 'Hora de consultoria', 1, 1, 'CON', 1, 50.00, 0.00, 2, 3, 1, 'H', NULL, 3, 0, 0, 0, 1, 1, 1, 0, 0, 1, NULL, NULL, '2024-01-01 00:00:00', 0),
(2, 1, 1, 'CON02', 'Análise de processos', 'Análise de processos', 1, 1, 'CON', 1, 250.00, 0.00, 2, 1, 1, 'UN', NULL, 3, 0, 0, 0, 1, 1, 1, 0, 0, 2, NULL, NULL, '2024-01-01 00:00:00', 0),
(3, 1, 1, 'FOR01', 'Formação presencial (hora)', 'Formação presencial (hora)', 2, 1, 'FOR', 1, 40.00, 0.00, 2, 3, 1, 'H', NULL, 3, 0, 0, 0, 1, 1, 1, 0, 0, 3, NULL, NULL, '2024-01-01 00:00:00', 0),
(4, 1, 1, 'FOR02', 'Formação online (hora)', 'Formação online (hora)', 2, 1, 'FOR', 1, 30.00, 0.00, 2, 3, 1, 'H', NULL, 3, 0, 0, 0, 1, 1, 1, 0, 0, 4, NULL, NULL, '2024-01-01 00:00:00', 0),
(5, 1, 1, 'MAN01', 'Deslocação', 'Deslocação', 3, 1, 'MAN', 1, 25.00, 0.00, 2, 1, 1, 'UN', NULL, 3, 0, 0, 0, 1, 1, 0, 0, 0, 5, NULL, NULL, '2024-01-01 00:00:00', 0),
(6, 1, 1, 'MAN02', 'Mão de obra (hora)', 'Mão de obra (hora)', 3, 1, 'MAN', 1, 35.00, 0.00, 2, 3, 1, 'H', NULL, 3, 0, 0, 0, 1, 1, 0, 0, 0, 6, NULL, NULL, '2024-01-01 00:00:00', 0),
(7, 1, 1, 'MAN03', 'Contrato de manutenção mensal', 'Contrato de manutenção mensal', 3, 1, 'MAN', 1, 90.00, 0.00, 2, 1, 1, 'UN', NULL, 3, 0, 0, 0, 1, 1, 0, 0, 0, 7, NULL, NULL, '2024-01-01 00:00:00', 0);
