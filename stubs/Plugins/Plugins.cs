// The Plugins project compiles the vendor stand-ins in stubs/<Vendor>/; this file only keeps it buildable
// before the first vendor folder lands.
