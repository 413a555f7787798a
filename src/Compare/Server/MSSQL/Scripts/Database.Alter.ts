##remark Alter database <%~name%>
##foreach all.options
##if not equal and exists new
##if name 'status' or name 'updateability' or name 'user_access'
ALTER DATABASE [<%~parent.parent.name%>] SET <%~new%>
##else
ALTER DATABASE [<%~parent.parent.name%>] SET <%!name%> <%~new%>
##endif
##endif
##endfor
##if not equal owner and exists new.owner
EXEC [<%~name%>].dbo.sp_changedbowner @loginame = <%new.owner%>
##endif
##if not equal compatibility_level and exists new.compatibility_level
EXEC master.dbo.sp_dbcmptlevel @dbname = <%name%>, @new_cmptlevel = <%new.compatibility_level%>
##endif
##if not equal collation and exists new.collation
ALTER DATABASE [<%~name%>] COLLATE <%~new.collation%>
##endif
##if not equal full_text_search and new.full_text_search 'enabled'
EXEC [<%~name%>].dbo.sp_fulltext_database @action = N'enable'
##endif
##if not equal full_text_search and new.full_text_search 'disabled'
EXEC [<%~name%>].dbo.sp_fulltext_database @action = N'disable'
##endif
