// Stand-in for the Soomla store: SoomlaEntity, the id, name and description every catalogue item carries.
namespace Soomla
{
	public abstract class SoomlaEntity
	{
		public string ID;
		public string Name;
		public string Description;

		protected SoomlaEntity(string name, string description, string id)
		{
			Name = name;
			Description = description;
			ID = id;
		}
	}
}
