// Stand-in for SimpleSQL's PrimaryKey attribute: marks a row class's key (the queries here are plain SQL).
using System;

namespace SimpleSQL
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}
}
