/*
 * Hands out employees from a fixed, process-wide pool: the static list is filled once, and Hire
 * removes and returns its head, so each Employee is hired at most once.
 */
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic
{
    public static class HumanResourcesRepository
    {
        private static readonly List<Employee> _employees;
        static HumanResourcesRepository()
        {
            _employees = new List<Employee>()            
            {
                new Employee("Ivan Ivanov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Mikhail Smirnov"),
                new Employee("Pavel Orlov"),
            };        
        }

        public static Employee Hire()
        {
            // Once all 13 entries are taken, First throws InvalidOperationException.
            var employee = _employees.First();
            _employees.RemoveAt(0);
            return employee;

        }
    }
}
