/*
 * Declares the WCF contract for reporting. A data template is fetched by name, and its Guid is
 * passed to run the whole template as a DataSet, or one data source as a DataTable. The same Guid
 * also renders a report or chart to FileContent in a chosen format, width and height.
 */
using System;
using System.Data;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;
namespace CalroTix.xTend.Services
{
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface IReportingServices
    {
        [OperationContract]
        DataTemplate GetDataTemplate(Guid sessionId, string templateName);

        [OperationContract]
        DataSet RunDataTemplate(Guid sessionId, Guid templateId, ParameterValue[] parameters);

        [OperationContract]
        DataTable RunDataSource(Guid sessionId, Guid templateId, string dataSourceId, ParameterValue[] parameters);

        [OperationContract]
        FileContent RunReport(Guid sessionId, Guid templateId, Guid reportId, ReportFormat format, ParameterValue[] parameters, int width, int height);

        [OperationContract]
        FileContent RunChart(Guid sessionId, Guid templateId, Guid chartId, ChartFormat format, ParameterValue[] parameters, int width, int height);

    }
}
