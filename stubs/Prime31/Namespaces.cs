// Stand-in for the Prime31 REST kit's namespaces (P31RestKit, p31.models). The game's files only
// import them (`using P31RestKit;`, `using p31.models;`) and call none of their types, so each
// holds one internal marker, which is enough for the namespace to exist.
namespace P31RestKit
{
    internal static class NamespaceMarker { }
}

namespace p31.models
{
    internal static class NamespaceMarker { }
}
