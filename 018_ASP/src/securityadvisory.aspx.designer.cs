public partial class Widgets_securityadvisory {
}
