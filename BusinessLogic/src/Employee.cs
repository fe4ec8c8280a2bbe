namespace BusinessLogic
{
    /// <summary>
    /// A hired person working in a room's workplace.
    /// </summary>
    public class Employee
    {
        public Employee(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
