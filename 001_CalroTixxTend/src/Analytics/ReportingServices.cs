using System;
using System.Data;

using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;

namespace CalroTix.xTend.Analytics
{
    /// <summary>
    /// This class is used to execute Reporting specific methods against the API.
    /// </summary>
    public class ReportingServices : xTendServicesBase, IReportingServices
    {
        #region Implements IReportingServices

        /// <summary>
        /// This is a wrapper for the API call
        /// </summary>
        public DataTemplate GetDataTemplate(Guid sessionId, string templateName)
        {
            DataTemplate result = null;
            ChannelFactoryHelper.UsingReportingServiceClient(proxy => result = proxy.GetDataTemplate(sessionId, templateName));
            return result;
        }

        /// <summary>
        /// This is a wrapper for the API call
        /// </summary>
        public DataSet RunDataTemplate(Guid sessionId, Guid templateId, ParameterValue[] parameters)
        {
            DataSet result = null;
            ChannelFactoryHelper.UsingReportingServiceClient(proxy => result = proxy.RunDataTemplate(sessionId, templateId, parameters));
            return result;
        }

        /// <summary>
        /// This is a wrapper for the API call
        /// </summary>
        public DataTable RunDataSource(Guid sessionId, Guid templateId, string dataSourceId, ParameterValue[] parameters)
        {
            DataTable result = null;
            ChannelFactoryHelper.UsingReportingServiceClient(proxy => result = proxy.RunDataSource(sessionId, templateId, dataSourceId, parameters));
            return result;
        }

        /// <summary>
        /// This is a wrapper for the API call
        /// </summary>
        public FileContent RunReport(Guid sessionId, Guid templateId, Guid reportId, ReportFormat format, ParameterValue[] parameters, int width, int height)
        {
            FileContent result = null;
            ChannelFactoryHelper.UsingReportingServiceClient(proxy => result = proxy.RunReport(sessionId, templateId, reportId, format, parameters, width, height));
            return result;
        }

        /// <summary>
        /// This is a wrapper for the API call
        /// </summary>
        public FileContent RunChart(Guid sessionId, Guid templateId, Guid chartId, ChartFormat format, ParameterValue[] parameters, int width, int height)
        {
            FileContent result = null;
            ChannelFactoryHelper.UsingReportingServiceClient(proxy => result = proxy.RunChart(sessionId, templateId, chartId, format, parameters, width, height));
            return result;
        }

        #endregion
    }
}
