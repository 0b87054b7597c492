-- SQL Server stand-in, procedure stp_PGGetBankListMappedToProduct: the products, the product-to-bank mappings, and the banks
-- mapped to a product.
SELECT sProductId, sProductName FROM Product ORDER BY sProductId;
SELECT sProductId, sMasterBankId FROM ProductBank ORDER BY sProductId, sMasterBankId;
SELECT sMasterBankId, sBankName FROM Bank WHERE sMasterBankId IN (SELECT sMasterBankId FROM ProductBank) ORDER BY sBankName;
