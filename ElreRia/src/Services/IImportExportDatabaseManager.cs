/*
 * Moves the whole configuration in and out of the database. CreateExportDatabase builds a
 * snapshot, and ImportDatabase applies one according to the chosen import options. Two generic
 * helpers map between stored entity types and transfer object types, and DeleteDatabase reports
 * success as a bool.
 */
using System.Collections.Generic;
using AutoMapper;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Services
{
    [Singleton]
    public interface IImportExportDatabaseManager
    {
        IDatabaseDto CreateExportDatabase();
        void ImportDatabase( IDatabaseDto databaseDto, IImportSettingsConfiguration importSettingsConfiguration );
        List< TDto > DatabaseEntityToDto< TModel, TDto >() where TModel : class
                                                           where TDto : class;
        List< TModel > DtoToDatabaseEntity< TModel, TDto >( List< TDto > dtos) where TModel : class
                                                                               where TDto : class;
        bool DeleteDatabase();
    }
}
