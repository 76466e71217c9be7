using System;
using System.Threading.Channels;

namespace Nucleus
{
	public static class ChannelConnection
	{
		/// <summary>
		/// Creates a duplex channel connection by combining two existing channels
		/// </summary>
		/// <typeparam name="TIn">The type of data flowing IN from the external world to the combined channel.</typeparam>
		/// <typeparam name="TOut">The type of data flowing OUT from the combined channel to the external world.</typeparam>
		/// <param name="input">The channel containing the values flowing IN from the external world into the combined channel.</param>
		/// <param name="output">The channel containing the values flowing OUT from the combined channel to the external world.</param>
		public static ChannelConnection<TIn, TOut> Create<TIn, TOut>(Channel<TIn> input, Channel<TOut> output) =>
			new ChannelConnection<TIn, TOut>(input, output);

		/// <summary>
		/// Creates a shared-type duplex channel connection by combining two existing channels
		/// </summary>
		/// <typeparam name="T">The type of data flowing both IN and OUT from the combined channel.</typeparam>
		/// <param name="input">The channel containing the values flowing IN from the external world into the combined channel.</param>
		/// <param name="output">The channel containing the values flowing OUT from the combined channel to the external world.</param>
		public static ChannelConnection<T> Create<T>(Channel<T> input, Channel<T> output) =>
			new ChannelConnection<T>(input, output);
	}

	/// <summary>
	/// Shared-type duplex connection: reads come from the input channel and writes go to the output
	/// channel, so two instances built with the channels swapped form the two ends of one link.
	/// </summary>
	public class ChannelConnection<T> : Channel<T>, IDisposable
	{
	    public Channel<T> Input { get; }
	    public Channel<T> Output { get; }

		public ChannelConnection(Channel<T> input, Channel<T> output)
		{
			Reader = input;
			Writer = output;
			Input = input;
			Output = output;
		}

		/// <summary>
		/// Completing both writers ends the link in both directions; TryComplete keeps a second
		/// Dispose, or a peer that already completed, from throwing.
		/// </summary>
		public void Dispose()
		{
			Input.Writer.TryComplete();
			Output.Writer.TryComplete();
		}
	}

	/// <typeparam name="TIn">The type of data flowing IN from the external world to the combined channel.</typeparam>
	/// <typeparam name="TOut">The type of data flowing OUT from the combined channel to the external world.</typeparam>
	public class ChannelConnection<TIn, TOut> : Channel<TOut, TIn>, IDisposable
	{
	    public Channel<TIn> Input { get; }
	    public Channel<TOut> Output { get; }

		public ChannelConnection(Channel<TIn> input, Channel<TOut> output)
		{
			Reader = input;
			Writer = output;
			Input = input;
			Output = output;
		}

		/// <summary>
		/// Completes both writers, so the peer built over the same channels sees completion as
		/// well; repeated calls are harmless.
		/// </summary>
		public void Dispose()
		{
			Input.Writer.TryComplete();
			Output.Writer.TryComplete();
		}
	}
}
