// The first commit hides its SQL, column, session and parameter names behind these helpers.
// By the project's rule nothing is decoded here: each returns its argument unchanged, so what is
// built from them reaches the database as it stands and does not run there.
namespace BelleRia
{
    public static class w
    {
        public static string bf(string value)
        {
            return value;
        }
    }
}

namespace BelleRia.Ado
{
    public static class Text
    {
        public static string decode(string value)
        {
            return value;
        }
    }

    public static class StringCodec
    {
        public static string Decode(string value)
        {
            return value;
        }
    }

    public static class StringDecoder
    {
        public static string Decode(string value)
        {
            return value;
        }
    }
}
