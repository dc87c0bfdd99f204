-- 1.10.0: GDT export settings of the default configuration; fields are validated by default.
DECLARE @configuration xml;
SELECT @configuration = CAST([ParamValue] AS xml) FROM [LANDENEXSys].[dbo].[SystemParameters] WHERE [SysParamKey] = N'Default';
IF @configuration.exist('/*/Export') = 0
    SET @configuration.modify('insert <Export /> as last into (/*)[1]');
IF @configuration.exist('/*/Export/ExportGDT') = 0
    SET @configuration.modify('insert <ExportGDT DefaultTestId="" CloseAfterExport="false" ValidateField="true" /> as last into (/*/Export)[1]');
ELSE IF @configuration.exist('/*/Export/ExportGDT/@ValidateField') = 0
    SET @configuration.modify('insert attribute ValidateField {"true"} into (/*/Export/ExportGDT)[1]');
ELSE
    SET @configuration.modify('replace value of (/*/Export/ExportGDT/@ValidateField)[1] with "true"');
UPDATE [LANDENEXSys].[dbo].[SystemParameters]
   SET [ParamValue] = CONVERT(nvarchar(max), @configuration)
 WHERE [SysParamKey] = N'Default' AND @configuration IS NOT NULL;
