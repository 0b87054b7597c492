-- SQL Server stand-in, procedure stp_GetFundsTransferReport 'clientId', fromDate, toDate, trxnType, 'groupId', 'bank', 'managerVersion'
-- Dates are yyyyMMdd numbers, both ends included, 0 and 0 for all dates. trxnType 0 all, 1 success
-- (code 0), 2 failure (any other code but 3), 3 pending (code 3). bank '' for any.
SELECT t.sTransactionId, t.sDateTime, t.sProductId, p.sProductName, b.sBankName, t.nAmount,
    t.sBankReferenceNo, t.nResponseCode, t.sRemarks, t.sHoldExpiryDate
FROM FundsTransfer t
JOIN Product p ON p.sProductId = t.sProductId
JOIN Bank b ON b.sMasterBankId = t.sMasterBankId
WHERE t.sClientId = @p1 AND t.sGroupId = @p5
    AND ((@p2 = 0 AND @p3 = 0) OR CAST(replace(substr(t.sDateTime, 1, 10), '-', '') AS INTEGER) BETWEEN @p2 AND @p3)
    AND (@p4 = 0 OR (@p4 = 1 AND t.nResponseCode = 0) OR (@p4 = 2 AND t.nResponseCode NOT IN (0, 3))
        OR (@p4 = 3 AND t.nResponseCode = 3))
    AND (@p6 = '' OR t.sMasterBankId = @p6)
ORDER BY t.sDateTime DESC;
