namespace VELRALIX.ModernWindow
{
}
