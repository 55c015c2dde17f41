/*
 * Holds one W2C_IDLE_OFFLINE report in its public ReportData field.
 */
using LanveTo;

public class WindowData
{
    public W2C_IDLE_OFFLINE ReportData;
}
