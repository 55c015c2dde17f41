// Stand-in for the platform customer-service SDK's operation types (where the help screen was opened from).
public enum SERVICE_OPERATE_TYPE
{
    LOGIN
}
