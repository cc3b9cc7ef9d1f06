public partial class StringConverter
{
}
