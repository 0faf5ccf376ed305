/*
 * Declares an empty iOS movie class with only a default constructor.
 */
namespace Neptune.Movie {
    public class NpMovieIOS {
        public NpMovieIOS() {
        }
    }
}
