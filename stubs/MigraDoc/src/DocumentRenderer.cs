// Stand-in for MigraDoc's Document and DocumentRenderer, with only what the Printer add-in's MIG
// branch (013) calls: a renderer made for a document.
namespace MigraDoc.DocumentObjectModel
{
    /// <summary>A MigraDoc document; 013 makes an empty one.</summary>
    public class Document
    {
    }
}

namespace MigraDoc.Rendering
{
    using MigraDoc.DocumentObjectModel;

    /// <summary>Renders a document; holds the document it was made for.</summary>
    public class DocumentRenderer
    {
        readonly Document document;

        public DocumentRenderer(Document document)
        {
            this.document = document;
        }
    }
}
