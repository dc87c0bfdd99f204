-- 1.8.0: the XML export and export button settings in the Export section of the default configuration.
DECLARE @configuration xml;
SELECT @configuration = CAST([ParamValue] AS xml) FROM [LANDENEXSys].[dbo].[SystemParameters] WHERE [SysParamKey] = N'Default';
IF @configuration.exist('/*/Export') = 0
    SET @configuration.modify('insert <Export /> as last into (/*)[1]');
IF @configuration.exist('/*/Export/ExportXML') = 0
    SET @configuration.modify('insert <ExportXML XML="false" /> as last into (/*/Export)[1]');
IF @configuration.exist('/*/Export/ExportButtonContainer') = 0
    SET @configuration.modify('insert <ExportButtonContainer><IsExportApiEnabled>false</IsExportApiEnabled></ExportButtonContainer> as last into (/*/Export)[1]');
UPDATE [LANDENEXSys].[dbo].[SystemParameters]
   SET [ParamValue] = CONVERT(nvarchar(max), @configuration)
 WHERE [SysParamKey] = N'Default' AND @configuration IS NOT NULL;
