-- 1.11.0: an order may have no expiry.
ALTER TABLE [LANDENEX].[dbo].[Orders] ALTER COLUMN [OrderExpiry] varchar(max) NULL;
