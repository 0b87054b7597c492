-- Seed data of the SQL Server stand-in: products, banks, their mappings and funds transfers.
CREATE TABLE Product (sProductId INTEGER PRIMARY KEY, sProductName TEXT NOT NULL);
CREATE TABLE Bank (sMasterBankId TEXT PRIMARY KEY, sBankName TEXT NOT NULL);
CREATE TABLE ProductBank (sProductId INTEGER NOT NULL, sMasterBankId TEXT NOT NULL);
CREATE TABLE FundsTransfer (sTransactionId TEXT PRIMARY KEY, sClientId TEXT NOT NULL, sGroupId TEXT NOT NULL,
    sDateTime TEXT NOT NULL, sProductId INTEGER NOT NULL, sMasterBankId TEXT NOT NULL, nAmount TEXT NOT NULL,
    sBankReferenceNo TEXT NOT NULL, nResponseCode INTEGER NOT NULL, sRemarks TEXT NOT NULL, sHoldExpiryDate TEXT NOT NULL);

INSERT INTO Product VALUES (5, 'Equity'), (7, 'Mutual Fund'), (8, 'IPO');
INSERT INTO Bank VALUES ('HDFC', 'HDFC Bank'), ('ICICI', 'ICICI Bank'), ('INGHOLD', 'ING Bank (Hold)');
INSERT INTO ProductBank VALUES (5, 'HDFC'), (5, 'ICICI'), (7, 'HDFC'), (8, 'ICICI'), (8, 'INGHOLD');

INSERT INTO FundsTransfer VALUES
('T1001', 'C1001', 'G1', '2026-10-28 09:15:00', 5, 'HDFC', '1500.00', 'HR1001', 0, 'Funds transferred', ''),
('T1002', 'C1001', 'G1', '2026-11-03 10:00:00', 7, 'HDFC', '2500.00', 'HR1002', 0, 'Funds transferred', ''),
('T1003', 'C1001', 'G1', '2026-11-03 11:30:00', 8, 'ICICI', '1200.00', 'IR1003', 5, 'Insufficient balance', ''),
('T1004', 'C1001', 'G1', '2026-11-03 12:45:00', 5, 'INGHOLD', '3000.00', 'GR1004', 0, 'Funds on hold', '10-11-2026'),
('T1005', 'C1001', 'G1', '2026-11-10 09:05:00', 7, 'ICICI', '800.00', 'IR1005', 3, 'Awaiting bank confirmation', ''),
('T1006', 'C1001', 'G1', '2026-11-10 10:20:00', 8, 'HDFC', '950.00', 'HR1006', 0, 'Funds transferred', ''),
('T1007', 'C1001', 'G1', '2026-11-10 14:00:00', 8, 'INGHOLD', '4000.00', 'GR1007', 0, 'Funds on hold', '17-11-2026'),
('T1008', 'C1001', 'G1', '2026-11-10 16:40:00', 5, 'HDFC', '620.00', 'HR1008', 12, 'Transaction declined', ''),
('T1009', 'C1001', 'G1', '2026-11-20 08:30:00', 7, 'HDFC', '1750.00', 'HR1009', 0, 'Funds transferred', ''),
('T1010', 'C1001', 'G1', '2026-11-20 11:10:00', 5, 'ICICI', '2200.00', 'IR1010', 3, 'Awaiting bank confirmation', ''),
('T1011', 'C1001', 'G1', '2026-11-20 13:25:00', 8, 'ICICI', '1300.00', 'IR1011', 0, 'Funds transferred', ''),
('T1012', 'C1001', 'G1', '2026-11-20 15:50:00', 7, 'INGHOLD', '5000.00', 'GR1012', 5, 'Insufficient balance', '27-11-2026'),
('T1013', 'C1001', 'G1', '2026-11-20 18:05:00', 5, 'HDFC', '700.00', 'HR1013', 0, 'Funds transferred', ''),
('T2001', 'C2002', 'G1', '2026-11-03 09:00:00', 5, 'HDFC', '400.00', 'HR2001', 0, 'Funds transferred', ''),
('T2002', 'C2002', 'G1', '2026-11-10 09:00:00', 8, 'ICICI', '600.00', 'IR2002', 5, 'Insufficient balance', '');
