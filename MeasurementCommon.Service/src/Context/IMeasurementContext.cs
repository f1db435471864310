/*
 * Contract exposing the acting employee and company views plus a client-local timestamp, all
 * read-only.
 */
using System;
using MeasurementCommon.Service.Context.Views;

namespace MeasurementCommon.Service.Context
{
    public interface IMeasurementContext
    {
        MeasurementContextEmployeeView Employee { get; }

        MeasurementContextCompanyView Company { get; }

        DateTime ClientLocalTime { get; }
    }
}
