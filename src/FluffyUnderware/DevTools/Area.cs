using System;
using UnityEngine;
using FluffyUnderware.DevTools.Extensions;
#if CURVY
using FluffyUnderware.Curvy;
#endif

namespace FluffyUnderware.DevTools
{
	public interface IDTGroupParsingAttribute
	{
		string Path { get; }
	}

	public interface IPoolable
	{
		void OnBeforePush();
		void OnAfterPop();
	}

	/// <summary>
	/// Message Types
	/// </summary>
	public enum DTMessageType
	{
		None,
		Info,
		Warning,
		Error
	}

	public enum DTValueClamping
	{
		None,
		Min,
		Max,
		Range
	}

	public interface IDTSingleton
	{
		void MergeDoubleLoaded(IDTSingleton newInstance);
	}
}
