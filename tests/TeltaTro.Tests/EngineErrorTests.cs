/*
 * Exercises CoreEngineException in two ways: raising an error left pending by a failed engine call
 * after the caller's own text, and filling the ^n placeholders in resource strings. The
 * placeholder tests swap in a table that returns each resource's name as its text. They reset it
 * in finally, so later tests see no override.
 */
using System;
using System.IO;
using TeltaTro.ApplicationWrapper;
using TeltaTro.DataAccessWrapper;
using TeltaTro.Engine;
using Xunit;

namespace TeltaTro.Tests
{
	public class EngineErrorTests
	{
		/// <summary>
		/// A table whose every resource's text is its name.
		/// </summary>
		private class NameAsText : IResources
		{
			public string GetTableString(string table, string resName)
			{
				return resName;
			}
		}

		[Fact]
		public void PendingErrorFollowsCallersTextOnce()
		{
			Module1.TakeErrors();
			string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tab");
			using (mMIApp app = new mMIApp())
			using (mMIDataAccessEngine dae = new mMIDataAccessEngine(app))
			{
				// With nothing pending this throws nothing; after the failed open it throws once,
				// and the third call finds the error already taken.
				CoreEngineException.ReportAnyIxbemexErrors("Open failed.");
				Assert.Null(dae.OpenTable(missing));
				CoreEngineException e = Assert.Throws<CoreEngineException>(() => CoreEngineException.ReportAnyIxbemexErrors("Open failed."));
				// The message is the caller's text, a newline, then the engine's text for the
				// missing file.
				Assert.Equal("Open failed." + Environment.NewLine + "File " + missing + " was not found.", e.Message);
				CoreEngineException.ReportAnyIxbemexErrors("Open failed.");
			}
		}

		/// <summary>
		/// ^^ gives a literal caret, a null argument leaves its placeholder as is, ^2, ^a and a
		/// trailing ^ stay literal, and substituted text is not scanned again.
		/// </summary>
		[Theory]
		[InlineData("^0 and ^1", "x", "y", "x and y")]
		[InlineData("^^0", "x", "y", "^0")]
		[InlineData("^0 ^1", null, "y", "^0 y")]
		[InlineData("^2 ^a ^", "x", "y", "^2 ^a ^")]
		[InlineData("^0!", "^1", "y", "^1!")]
		public void ResourcePlaceholders(string text, string arg0, string arg1, string expected)
		{
			CoreEngineException.SetIxbemexResMngr(new NameAsText());
			try
			{
				Assert.Equal(expected, CoreEngineException.GetIxbemexResource("Test", text, arg0, arg1));
			}
			finally
			{
				CoreEngineException.SetIxbemexResMngr(null);
			}
		}
	}
}
