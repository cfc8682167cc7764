/*
 * Collects personal notes and writes them to a PDF at a given path.
 */
using ElreRia.Model.Interfaces;
using System.Windows;

namespace ElreRia.Utils
{
    public interface IPdfCreator
    {
        void AddPersonalNote(IPersonalNote personalNote);
        void SaveToPdf(string path);
    }
}
