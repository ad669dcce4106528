using Zaldaren.Resources;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Project.Commands
{
}
