/// <summary>
/// One value that FieldValueReader (Enums/dx.cs) hands out; that reader declares no fields, so none is
/// ever made.
/// </summary>
internal sealed class ResultItem
{
}
