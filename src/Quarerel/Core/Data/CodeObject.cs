/*
 * Holds one quest Id and its generated code; DeviceInfo stores them as JSON.
 */
using System;
using SQLite;
using RestSharp;

namespace Quarerel.Core.Data
{
	public class CodeObject
	{
		public CodeObject()
		{
		}

		public int QuestId { get; set; }
		public String Code { get; set; }
	}
}
