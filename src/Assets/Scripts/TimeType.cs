public enum TimeType
{
    Minute
}
