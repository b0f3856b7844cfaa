using System;

namespace Torlevel.GraphLib.Attributes
{
	/// <summary>
	/// Describes a shape class so that a caller can list it by name under its category.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class TorlevelGraphShapeAttribute : Attribute
	{
		#region Fields
		private string name;
		private string key;
		private string category;
		private string reflectionName;
		private string description;
		#endregion

		/// <summary>
		/// Keeps the five values of the shape's description.
		/// </summary>
		public TorlevelGraphShapeAttribute(string name, string key, string category, string reflectionName, string description)
		{
			this.name = name;
			this.key = key;
			this.category = category;
			this.reflectionName = reflectionName;
			this.description = description;
		}

		#region Properties
		/// <summary>
		/// The name the shape is listed under
		/// </summary>
		public string Name { get { return this.name; } }

		/// <summary>
		/// The unique key of the shape
		/// </summary>
		public string Key { get { return this.key; } }

		/// <summary>
		/// The category the shape belongs to
		/// </summary>
		public string Category { get { return this.category; } }

		/// <summary>
		/// The reflection name of the shape
		/// </summary>
		public string ReflectionName { get { return this.reflectionName; } }

		/// <summary>
		/// A short description of the shape
		/// </summary>
		public string Description { get { return this.description; } }
		#endregion
	}
}
