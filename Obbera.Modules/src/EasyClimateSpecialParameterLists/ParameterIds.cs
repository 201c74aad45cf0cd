namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    /// <summary>
    /// Orders of the parameter groups the special lists are made for.
    /// </summary>
    public enum ParameterGroupId
    {
        MeasurementPosition,
        EasyClimateGeo
    }

    /// <summary>
    /// Orders of the parameters within those groups.
    /// </summary>
    public enum ParameterId
    {
        MeasurementPositionTemperaturMeasuredStatus,
        MeasurementPositionTemperatur,
        MeasurementPositionHumidityMeasuredStatus,
        MeasurementPositionHumidity,
        MeasurementPositionAbsPressureMeasuredStatus,
        MeasurementPositionAbsPressure,
        MeasurementPositionFlowRateCorrectionFactor,
        MeasurementPositionPitotFactor,
        MeasurementPositionElectricPower,
        EasyClimateGeoGeometry,
        EasyClimateGeoDiameter,
        EasyClimateGeoHeight,
        EasyClimateGeoDepth,
        EasyClimateGeoKfactor,
        EasyClimateGeoUnit1,
        EasyClimateGeoUnit2
    }
}
