// Stand-in for the HTML document interfaces of Internet Explorer (mshtml): the document and body
// types that a caller casts the browser's Document to. The stand-in browser loads no page, so
// nothing implements them.
namespace mshtml
{
	/// <summary>
	/// An HTML document.
	/// </summary>
	public interface HTMLDocument
	{
	}

	/// <summary>
	/// An HTML document seen through its dispatch interface.
	/// </summary>
	public interface DispHTMLDocument
	{
		/// <summary>
		/// The document's body element.
		/// </summary>
		object body { get; }
	}

	/// <summary>
	/// The body element of an HTML document.
	/// </summary>
	public interface HTMLBody
	{
	}
}
