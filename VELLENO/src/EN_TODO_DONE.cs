public enum EN_TODO_DONE
{
    /// <summary>
    /// ALL selects both states at once rather than being a record state.
    /// </summary>
    TODO = 0,
    DONE = 1,
    ALL = 2
}
