/*
 * Declares an empty iOS URL scheme class with only a default constructor.
 */
namespace Neptune.UrlScheme {
    public class NpUrlSchemeiOS {
        public NpUrlSchemeiOS() {
        }
    }
}
